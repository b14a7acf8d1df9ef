using UnityEngine;

using System.Collections;

//Attach this script as a parent to the object you want to fade in and out.
//As the parent, it will be able to control all attached GUI elements and
//This script will fade them all together.
//Attach any UI element you want to fade in and out to the panel.

public class FadeInOut : MonoBehaviour
{
    [Header("Texture used to fade screen")]
    public Texture2D fadeOutTexture;

    [Header("Fading speed (float: -1f -> 1f)")]
    [Range(-1.0f, 1.0f)]
    public float fadingSpeed = 1.0f;

    [Header("Fade when game starts?")]
    public bool fadeOnAwake = false;

    public bool fadeAfterDelay = false;
    /// <summary>
    /// While true, alpha is frozen and the texture stays at its current opacity.
    /// </summary>
    private bool dontDoIt = false;
    [Range(0.01f, 10f)] public float fadeDelay = 3.0f;

    /// <summary>
    /// Lower GUI depth draws on top, so the fade covers other GUI.
    /// </summary>
    private int drawDepth = -10;

    [Header("Current alpha")]
    [ReadOnly]
    public float alpha = 1.0f;

    /// <summary>
    /// -1 lowers alpha, revealing the scene. A negative fadingSpeed reverses this.
    /// </summary>
    private int fadingDir = -1;  //-1 for fade in | 1 for fade out

    void Start()
    {
        if (fadeAfterDelay)
            dontDoIt = true;
    }

    void OnGUI()
    {
        if (!dontDoIt)
            alpha += fadingDir * fadingSpeed * Time.unscaledDeltaTime;
        alpha = Mathf.Clamp01(alpha);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), fadeOutTexture);

    }

    public float BeginFade (int direction, float speed)
    {
        fadingDir = direction;
        fadingSpeed = speed;
        return (speed);
    }

    void Awake()
    {
        if (fadeOnAwake)
        {
            if (fadeAfterDelay)
                StartCoroutine("FadeAfterDelay");
            else
                BeginFade(-1, fadingSpeed);
        }
    }

    IEnumerator FadeAfterDelay()
    {
        // Real time is used, so a timeScale of zero doesn't hold the fade back.
        yield return new WaitForSecondsRealtime(fadeDelay);
        dontDoIt = false;
        yield return dontDoIt;
        BeginFade(-1, fadingSpeed);
    }




}
