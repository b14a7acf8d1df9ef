/*
 * Lights the ship selection screen in two timed stages, each with a sound. Awake starts the
 * coroutine, Start then darkens every light and gives every light mesh the first material, and the
 * coroutine's first 2.5 second wait lets those resets land before anything turns on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurnOnTheLights : MonoBehaviour {
    [TextArea(6, 10)]
    public string scriptDescription = "This script turns on the lights on the ship selection screen." + "\n" +
                                      "It also plays the sfx for when the lights turn on." + "\n\n" +
                                      "Authors:" + "\n" + 
                                        "Jordan Vale, K0000000 - Lead programmer";

    //Lights
    [Header("Lights")]
    public List<Light> listOfLights = new List<Light>();

    //Light meshes
    [Header("Light meshes")]
    public List<Renderer> listOfLightM = new List<Renderer>();

    //Materials
    [Header("Materials")]
    public List<Material> listOfMaterials = new List<Material>();

    //SFX
    [Header("SFX audioclips")]
    public List<AudioClip> listOfSFX = new List<AudioClip>();
    AudioSource lightOnSFX;

    // Use this for initialization
    void Start () {

        // The coroutine reads this only after its first wait, so it is set by then.
        lightOnSFX = GameObject.Find("AudioManager").GetComponent<AudioSource>();

        for (int i = 0; i < listOfLights.Count; i++)
        {
            listOfLights[i].intensity = 0f;
        }

        for (int i = 0; i < listOfLightM.Count; i++)
        {
            listOfLightM[i].GetComponent<Renderer>().material = listOfMaterials[0];
        }

    }

    void Awake()
    {
        StartCoroutine(TurnOnLights());
    }

    IEnumerator TurnOnLights()
    {
        // First stage: light 0 goes to 0.38 and clip 0 plays at volume 0.3.
        yield return new WaitForSeconds(2.5f);

        listOfLights[0].intensity = 0.38f;

        lightOnSFX.clip = listOfSFX[0];
        lightOnSFX.volume = 0.3f;
        lightOnSFX.Play();


        yield return new WaitForSeconds(2.5f);

        // Fixed bound: lights 1 to 21 are raised, so the list needs at least 22 entries, and any
        // beyond those stay dark.
        for (int i = 1; i < 22; i++)
        {
            listOfLights[i].intensity = 0.42f;
        }

        // Every light mesh switches to the second material together with the main lights.
        for (int i = 0; i < listOfLightM.Count; i++)
        {
            listOfLightM[i].GetComponent<Renderer>().material = listOfMaterials[1];
        }

        lightOnSFX.clip = listOfSFX[1];
        lightOnSFX.volume = 0.6f;
        lightOnSFX.Play();


    }

}
