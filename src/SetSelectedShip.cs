/*
 * Dresses the visible player ship from saved choices at start: the stored ship number picks the
 * turret mesh and the textures of its three material slots, and the stored skin number picks the
 * hull material. A missing key counts as choice 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetSelectedShip : MonoBehaviour
{
    private GameObject shipModel, turretModel;

    [TextArea(6, 10)]
    public string scriptDescription = "This script is used in scenes where the player ship is visible. It assigns the selected ship and ship skin from the ship select screen.\n\nAuthors:\nAlex Example, X0000000 - Lead programmer";

    /// <summary>
    /// shipMesh needs four entries, listOfMatTextures five and shipMaterial five, since the
    /// switches below index up to 3, 4 and 4.
    /// </summary>
    [Header("Ship turret")]
    public List<Mesh> shipMesh = new List<Mesh>();
    public List<Texture> listOfMatTextures = new List<Texture>();
    [Header("Ship materials")]
    public List<Material> shipMaterial = new List<Material>();

	void Start () {
        shipModel = GameObject.Find("Ship");
        turretModel = GameObject.Find("Turret");

        // A key that exists keeps its stored value even when it is 0, which matches no case below,
        // so the turret keeps its scene mesh and textures.
        int shipSelected;
        if(PlayerPrefs.HasKey("shipSelected")){
            shipSelected = PlayerPrefs.GetInt("shipSelected");
        } else shipSelected = 1;

        int skinSelected;
        if(PlayerPrefs.HasKey("skinSelected")){
            skinSelected = PlayerPrefs.GetInt("skinSelected");
        } else skinSelected = 1;

        // Every ship uses texture 0 in slot 0; slots 1 and 2 vary, e.g. ship 2 gets textures 4 and
        // 3, so the turret renderer must have at least three material slots.
        switch(shipSelected){
            case 1:
                turretModel.GetComponent<MeshFilter>().mesh = shipMesh[0];
                // Renderer.materials gives this renderer's own material instances, so these
                // textures don't change the shared material assets.
                turretModel.GetComponent<Renderer>().materials[0].mainTexture = listOfMatTextures[0];
                turretModel.GetComponent<Renderer>().materials[1].mainTexture = listOfMatTextures[4];
                turretModel.GetComponent<Renderer>().materials[2].mainTexture = listOfMatTextures[4];
                break;
            case 2:
                turretModel.GetComponent<MeshFilter>().mesh = shipMesh[1];
                turretModel.GetComponent<Renderer>().materials[0].mainTexture = listOfMatTextures[0];
                turretModel.GetComponent<Renderer>().materials[1].mainTexture = listOfMatTextures[4];
                turretModel.GetComponent<Renderer>().materials[2].mainTexture = listOfMatTextures[3];
                break;
            case 3:
                turretModel.GetComponent<MeshFilter>().mesh = shipMesh[2];
                turretModel.GetComponent<Renderer>().materials[0].mainTexture = listOfMatTextures[0];
                turretModel.GetComponent<Renderer>().materials[1].mainTexture = listOfMatTextures[2];
                turretModel.GetComponent<Renderer>().materials[2].mainTexture = listOfMatTextures[2];
                break;
            case 4:
                turretModel.GetComponent<MeshFilter>().mesh = shipMesh[3];
                turretModel.GetComponent<Renderer>().materials[0].mainTexture = listOfMatTextures[0];
                turretModel.GetComponent<Renderer>().materials[1].mainTexture = listOfMatTextures[1];
                turretModel.GetComponent<Renderer>().materials[2].mainTexture = listOfMatTextures[4];
                break;
		}

        // Skins 1 to 5 map to shipMaterial 0 to 4; any other value leaves the hull material as it
        // is.
        switch(skinSelected){
            case 1:
                shipModel.GetComponent<Renderer>().material = shipMaterial[0];
                break;
            case 2:
                shipModel.GetComponent<Renderer>().material = shipMaterial[1];
                break;
            case 3:
                shipModel.GetComponent<Renderer>().material = shipMaterial[2];
                break;
            case 4:
                shipModel.GetComponent<Renderer>().material = shipMaterial[3];
                break;
            case 5:
                shipModel.GetComponent<Renderer>().material = shipMaterial[4];
                break;
        }
	}
}
