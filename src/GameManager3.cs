/*
 * Sets up and runs level 3's spawn loop and victory check. Start clears every static collection
 * and counter in Parameters_Level3, so a reloaded scene starts fresh, and fills the position list
 * and free-slot map from the Positions array. It freezes time until the briefing is dismissed
 * elsewhere. Update spawns a vehicle at Positions[0] whenever none is active, and declares victory
 * once the spawn limit is reached and the field is clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager3 : MonoBehaviour 
{
	public GameObject Vehicle;
	public GameObject[] Positions;
	public GameObject LevelCompleteLayer;
	public GameObject PauseLayer;
	public GameObject GameOverLayer;
	public GameObject MissionBriefing;
	public GameObject ZoomView;
	public GameObject CrossHair;
	public GameObject Blood;
	public GameObject FPSPlayer;
	bool displayedAd = false;
	
	void Start () 
	{
		Parameters_Level3.GameInProgress = false;
		Time.timeScale = 0;
		LevelCompleteLayer.SetActive (false);
		PauseLayer.SetActive (false);
		GameOverLayer.SetActive (false);
		MissionBriefing.SetActive (true);
		ZoomView.SetActive (false);
		CrossHair.SetActive (true);
		Blood.SetActive (false);
		FPSPlayer.GetComponent<PlayerController_Level3> ().shotAllowed = false;
		FPSPlayer.GetComponent<MouseLooking> ().enabled = false;
		// These statics outlive scene loads, so they must be rebuilt here before any vehicle or
		// enemy registers itself.
		Parameters_Level3.Targets.Vehicles = new List<string> ();
		Parameters_Level3.Destroyed = new Dictionary<string, bool> ();
		Parameters_Level3.Targets.IsHit = new Dictionary<GameObject, bool> ();
		Parameters_Level3.PositionFree = new Dictionary<string, bool> ();
		Parameters_Level3.positions = new List<GameObject> ();
		// Counters start at 1, so a current count below 2 means none are active.
		Parameters_Level3.TotalVehiclesCreated = 1;
		Parameters_Level3.TotalEnemiesCreated = 1;
		Parameters_Level3.CurrentVehicles = 1;
		Parameters_Level3.CurrentEnemies = 1;
		for (int iterator = 0; iterator < Positions.Length; iterator ++) {
			Parameters_Level3.positions.Add (Positions [iterator]);
			Parameters_Level3.PositionFree.Add (Positions [iterator].name, true);
		}
	}
	
	void Update () 
	{
		// Starting from 1, this loop spawns seven vehicles (1→2 … 7→8), and a new one comes only
		// after the previous vehicle and enemy are gone.
		if (Parameters_Level3.TotalVehiclesCreated < 8) {
			if (Parameters_Level3.CurrentVehicles < 2 && Parameters_Level3.CurrentEnemies < 2) {
				Instantiate (Vehicle, Positions [0].transform.position, Quaternion.identity);
				Parameters_Level3.TotalVehiclesCreated++;
				Parameters_Level3.CurrentVehicles++;
			}
		} else {
			// Runs every frame once cleared. displayedAd keeps the victory coroutine from starting
			// more than once, and the Level3 preference is set to 1.
			if (Parameters_Level3.CurrentEnemies < 2 && Parameters_Level3.CurrentVehicles < 2) {
				Parameters_Level3.GameInProgress = false;
				if (!displayedAd) {
					displayedAd = true;
					StartCoroutine ("InitiateVictory");
				}
				PlayerPrefs.SetInt ("Level3", 1);
				FPSPlayer.GetComponent<MouseLooking> ().enabled = false;
				FPSPlayer.GetComponent<PlayerController_Level3>().shotAllowed = false;
			}
		}
	}
	/// <summary>
	/// Waits two seconds of scaled game time, then freezes time and shows the completion layer and
	/// an interstitial ad.
	/// </summary>
	IEnumerator InitiateVictory ()
	{
		yield return new WaitForSeconds (2f);

		Time.timeScale = 0f;
		LevelCompleteLayer.SetActive (true);
		HZInterstitialAd.show ("menu");
		
	}
}
