/*
 * Gives this object's renderer a material chosen by the loaded level's name, once, when the
 * component starts.
 */
using UnityEngine;

public class EnemyMaterial : MonoBehaviour {
	
	public Material[] materials;
	
	void Start () {

		MaterialChange (Application.loadedLevelName);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// GameLevel1 through GameLevel6 select indices 0 through 5, so GameLevel3 uses materials[2];
	/// any other level name leaves the current material unchanged.
	/// </summary>
	void MaterialChange(string levelName)
	{
		if (levelName == "GameLevel1")
		{
			GetComponent<Renderer> ().material = materials [0];
		} 
		else if (levelName == "GameLevel2") 
		{
			GetComponent<Renderer> ().material = materials [1];
		} 
		else if (levelName == "GameLevel3") 
		{
			GetComponent<Renderer> ().material = materials [2];
		} 
		else if (levelName == "GameLevel4") 
		{
			GetComponent<Renderer> ().material = materials [3];
		} 
		else if (levelName == "GameLevel5") 
		{
			GetComponent<Renderer> ().material = materials [4];
		} 
		else if (levelName == "GameLevel6") 
		{
			GetComponent<Renderer> ().material = materials [5];
		} 
	}

}
