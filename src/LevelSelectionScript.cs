/*
 * Drives the level-select screen. Start hides the loading screen and removes the lock overlay for
 * level 2 or 3 when its PlayerPrefs flag is 1. A click is raycast up to 100 units from the HUD
 * camera and loads a scene by the hit collider's tag. Locked levels ignore clicks, because GetInt
 * returns 0 for a missing key.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour 
{
	public Camera hudcamera;
	public GameObject Locked2;
	public GameObject Locked3;
	public GameObject LoadingScreen;
	void Start () 
	{
		LoadingScreen.SetActive (false);
		if (PlayerPrefs.HasKey ("Level2")) {
			if (PlayerPrefs.GetInt ("Level2") == 1) {
				Locked2.SetActive (false);
			}
		}
		if (PlayerPrefs.HasKey ("Level3")) {
			if (PlayerPrefs.GetInt ("Level3") == 1) {
				Locked3.SetActive (false);
			}
		}
	}
	void Update ()
	{
		// Escape, which is also the Android back button, returns to the main menu.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.LoadLevel ("MainMenuScene");
		}
		if (Input.GetMouseButtonDown (0)) {
			Ray rayLevel = hudcamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hitLevel ;
			if(Physics.Raycast(rayLevel, out hitLevel,100))
			{
				if (hitLevel.collider.tag == "level1")
				{
					LoadingScreen.SetActive(true);
					Application.LoadLevel("Level1");
				}
				else if(hitLevel.collider.tag == "level2" && PlayerPrefs.GetInt("Level2") == 1)
				{
					LoadingScreen.SetActive(true);
					Application.LoadLevel("Level2");
				}
				else if(hitLevel.collider.tag == "level3" && PlayerPrefs.GetInt("Level3") == 1)
				{
					LoadingScreen.SetActive(true);
					Application.LoadLevel("Level3");
				}
				else if(hitLevel.collider.tag == "HomeButton")
				{
					Application.LoadLevel("MainMenuScene");
				}
			}
		}
	}
}
