/*
 * Handles the level 3 player's input. Escape and the pause and resume buttons switch between
 * In_Game and In_Pause. Each touch that begins is raycast from the HUD camera to a tagged button.
 * The fire button casts a second ray from the centre of the main camera, which either kills an
 * enemy or counts a hit on a vehicle. The class also keeps the magazine count with its bullet
 * icons and replays an alarm sound every 23 seconds.
 */
using UnityEngine;
using System.Collections;

public class PlayerController_Level3 : MonoBehaviour
{
	public GameObject AlarmPosition;
	public GameObject ZoomView;
	public GameObject crossHair;
	public Camera HUDCamera;
	public AudioClip Shot;
	public AudioClip Blast;
	public AudioClip Alarm;
	public GameObject PauseLayer;
	public GameObject MissionBriefing;
	public GameObject currentDetonator;
	public GameObject enemyBlood;
	public Camera PlayerCamera;
	public GameObject Bullet;
	bool zoomPressed = false;
	float explosionLife = 2f;
	public GameObject[] bullets;
	bool IsReloading;
	bool AlarmStarted;
	int TaskDone;
	int bulletsInMag;
	float x;
	float y;
	public bool shotAllowed;
	bool zoom;
	bool checkAlarm;
	Ray rayButton;
	Ray rayObject;
	RaycastHit hitButton;
	RaycastHit hitObject;
	GameObject obj ;
	int EnemyCounter;
	GameObject LastEnemy;
	public float minFov = 15f;
	public float maxFov = 90f;
	public float sensitivity = 10f;
	float[] damage = new float[] {0, 0, 0, 0.001f, 0f, 0f, 0.001f, 0, 0, 0, 0.001f, 0, 0, 0, 0.001f, 0, 0, 0};

	/// <summary>
	/// The bullets array must hold at least Constants.bullet_count icons, all shown at start. The
	/// alarm is armed through InitializeAlarm.
	/// </summary>
	void Start ()
	{
		Constants.State = Constants.Game_State.In_Briefing;
		bulletsInMag = Constants.bullet_count;
		for (int i = 0; i < Constants.bullet_count; i++) {
			bullets [i].SetActive (true);
		}
		checkAlarm = false;
		AlarmStarted = false;
		zoom = false;
		TaskDone = 0;
		StartCoroutine (InitializeAlarm ());
	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so this wait does not advance while Time.timeScale is 0, as
	/// it is during the briefing.
	/// </summary>
	IEnumerator InitializeAlarm ()
	{
		yield return new WaitForSeconds (2f);
		checkAlarm = true;
	}
	/// <summary>
	/// Clears the zoom debounce after half a second, so one tap cannot toggle zoom twice.
	/// </summary>
	IEnumerator RefreshZoomCall ()
	{
		yield return new WaitForSeconds (0.5f);
		zoomPressed = false;
	}
	/// <summary>
	/// The two-second reload. It shows every bullet icon again and clears IsReloading, which blocks
	/// firing until then.
	/// </summary>
	IEnumerator ReloadMag ()
	{
		yield return new WaitForSeconds (2f);
		for (int i = 0; i < Constants.bullet_count; i++) {
			bullets [i].SetActive (true);
		}
		IsReloading = false;
	
	}
	/// <summary>
	/// Escape only toggles between In_Game and In_Pause, so it does nothing during the briefing.
	/// </summary>
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (Constants.State == Constants.Game_State.In_Game) {
				Parameters_Level3.GameInProgress = false;
				PauseLayer.SetActive (true);
				shotAllowed = false;
				Time.timeScale = 0;
				gameObject.GetComponent<MouseLooking> ().enabled = false;
				Constants.State = Constants.Game_State.In_Pause;
			} else if (Constants.State == Constants.Game_State.In_Pause) {
				Parameters_Level3.GameInProgress = true;
				Time.timeScale = 1;
				PauseLayer.SetActive (false);
				shotAllowed = true;
				gameObject.GetComponent<MouseLooking> ().enabled = true;
				Constants.State = Constants.Game_State.In_Game;
			}
		}
		FiringControl ();
		// AlarmStarted stays true for 23 seconds (ResetAlarm), so the alarm repeats about that
		// often once checkAlarm is set.
		if (!AlarmStarted && checkAlarm) {
			AudioSource.PlayClipAtPoint(Alarm, transform.position, 0.1f);
			AlarmStarted = true;
			StartCoroutine (ResetAlarm ());
		}
		
		// The count is refilled at once, but IsReloading blocks shots until ReloadMag brings the
		// icons back.
		if (bulletsInMag == 0) {
			bulletsInMag = Constants.bullet_count;
			IsReloading = true;
			StartCoroutine ("ReloadMag");
		}
	}
	/// <summary>
	/// Counts the live objects tagged "enemy" (a destroyed object tests false) and subtracts 2.
	/// Only when three are found does the last one seen become LastEnemyStanding.
	/// </summary>
	void CheckIfLastEnemy()
	{
		EnemyCounter = 0;
		GameObject[] Enemies = GameObject.FindGameObjectsWithTag ("enemy");
		foreach (GameObject Enemy in Enemies) {
			if (Enemy) {
				EnemyCounter++;
				LastEnemy = Enemy;
			}
		}
		EnemyCounter -= 2;
		if (EnemyCounter == 1) {
			Parameters_Level3.Targets.LastEnemyStanding = LastEnemy;
		}
	}
	/// <summary>
	/// Shows every bullet icon and clears IsReloading after one second.
	/// </summary>
	IEnumerator Reload ()
	{
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < Constants.bullet_count; i++) {
			bullets [i].SetActive (true);
		}
		IsReloading = false;
	}
	/// <summary>
	/// Destroys every enemy-tagged object except the given one, and puts both current counters back
	/// to 1, the none-active value.
	/// </summary>
	void Clean (GameObject ExceptionEnemy)
	{
		GameObject[] Enemies = GameObject.FindGameObjectsWithTag ("enemy");
		foreach (GameObject Enemy in Enemies) {
			if (Enemy != ExceptionEnemy) {
				Destroy(Enemy);
			}
		}
		Parameters_Level3.CurrentEnemies = Parameters_Level3.CurrentVehicles = 1;
	}
	/// <summary>
	/// The button tags are checked in separate ifs, so one touch acts on whatever single collider
	/// it hit.
	/// </summary>
	void FiringControl ()
	{
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				rayButton = HUDCamera.ScreenPointToRay (touch.position);
				if (Physics.Raycast (rayButton, out hitButton, 100)) {
					if (hitButton.collider.tag == "Striker" && !IsReloading && shotAllowed) {
						CheckIfLastEnemy();
						AudioSource.PlayClipAtPoint(Shot,transform.position, 0.1f);
						// The icon hidden is at index bulletsInMag-1. With a full magazine of n,
						// it hides icon n-1 first and works down to 0.
						bullets [bulletsInMag - 1].SetActive (false);
						bulletsInMag--;
						x = Screen.width / 2;
						y = Screen.height / 2;
						rayObject = Camera.main.ScreenPointToRay (new Vector3 (x, y, 0));
						if (Physics.Raycast (rayObject, out hitObject, 1000)) {
							if (hitObject.collider.tag == "enemy") {
								// The hit collider's parent is taken as the enemy root, which is
								// the key EnemySpawnMovement3 registered in IsHit.
								obj = hitObject.collider.gameObject.transform.parent.gameObject;
								// Before the eighth vehicle is created, a kill is normal. The
								// IsHit check keeps one enemy from being counted twice, and the
								// body is removed after 0.5 seconds.
								if (Parameters_Level3.TotalVehiclesCreated < 8) {
									if (!Parameters_Level3.Targets.IsHit [obj]) {
										Instantiate(enemyBlood, hitObject.point, Quaternion.identity);
										Parameters_Level3.Targets.IsHit [obj] = true;
										Parameters_Level3.Destroyed[obj.name]=true;
										Parameters_Level3.CurrentEnemies--;
										obj.animation.Play("Die_knocked_backward");
										Destroy(obj,0.5f);
									}
								} else {
									// Once TotalVehiclesCreated has reached 8, any enemy hit stops
									// input and the enemy's script. It records the enemy's x and z
									// with the hit's height in LastingEnemy, sets ShootBullet,
									// shows the Bullet object and turns off the player camera.
									shotAllowed = false;
									gameObject.GetComponent<MouseLooking>().enabled = false;
									Parameters_Level3.CurrentEnemies--;
									Parameters_Level3.Targets.LastEnemyStanding = hitObject.collider.gameObject.transform.parent.gameObject;
									if(Parameters_Level3.Targets.LastEnemyStanding.GetComponent<EnemySpawnMovement3>()){
										Parameters_Level3.Targets.LastEnemyStanding.GetComponent<EnemySpawnMovement3>().enabled = false;
									}
									Parameters_Level3.LastingEnemy = new Vector3(Parameters_Level3.Targets.LastEnemyStanding.transform.position.x, hitObject.point.y, Parameters_Level3.Targets.LastEnemyStanding.transform.position.z);
									Parameters_Level3.ShootBullet = true;
									Bullet.SetActive(true);
									PlayerCamera.enabled = false;
								}
							}
							// Vehicles take three hits. Later hits raise HitCounter past 3, so
							// this block runs once. It frees the slot the vehicle reserved, for
							// example PositionFree["position4"] = true, so another vehicle can
							// park there.
							if (hitObject.collider.tag == "barrel") {
								obj = hitObject.transform.root.gameObject ;
								obj.GetComponent<VehicleMovement3>().HitCounter++; 
								if(obj.GetComponent<VehicleMovement3>().HitCounter == 3){
								obj.GetComponent<VehicleMovement3>().enabled = false;
								AudioSource.PlayClipAtPoint(Blast,hitObject.transform.position, 1f);
								Parameters_Level3.Targets.IsHit [obj] = true;
								Parameters_Level3.PositionFree["position"+obj.GetComponent<VehicleMovement3>().positionOccupied] = true;
								Parameters_Level3.CurrentVehicles--;
								DestroyVehicle(hitObject,obj);
								Parameters_Level3.Destroyed[obj.name]=true;
								}
							}
						}
					}
					// The same pause as Escape, plus loading an interstitial ad.
					if (hitButton.collider.tag == "PauseButton") {
						Parameters_Level3.GameInProgress = false;
						LeadBoltWrapper.LoadInterstitial();
						PauseLayer.SetActive (true);
						shotAllowed = false;
						Time.timeScale = 0;
						gameObject.GetComponent<MouseLooking> ().enabled = false;
						Constants.State = Constants.Game_State.In_Pause;
					}
					if(hitButton.collider.tag == "HomeButton")
					{
						Application.LoadLevel("LevelSelectionScene");
					}
					if (hitButton.collider.tag == "ResumeButton") {
						Parameters_Level3.GameInProgress = true;
						Time.timeScale = 1;
						PauseLayer.SetActive (false);
						shotAllowed = true;
						gameObject.GetComponent<MouseLooking> ().enabled = true;
						Constants.State = Constants.Game_State.In_Game;
					}
					// Dismissing the briefing is what first sets GameInProgress to true and
					// unfreezes time after GameManager3.Start.
					if (hitButton.collider.tag == "ClearInstruction") {
						Parameters_Level3.GameInProgress = true;
						Constants.State = Constants.Game_State.In_Game;
						Time.timeScale = 1;
						MissionBriefing.SetActive (false);
						gameObject.GetComponent<MouseLooking> ().enabled = true;
						shotAllowed = true;
					}
					// Reloading the scene runs GameManager3.Start again, which resets the shared
					// statics.
					if (hitButton.collider.tag == "RetryButton") {
						Application.LoadLevel ("Level3");
					}
					if (hitButton.collider.tag == "ContinueGame") {
						Application.LoadLevel ("LevelSelectionScene");
					}
					// Zoom toggles the field of view by 40, clamped to 15–90, and is debounced for
					// 0.5 seconds. For example, 60 goes to 20 and back to 60, but 50 clamps to 15
					// and returns as 55.
					if (hitButton.collider.tag == "ZoomButton" && !zoomPressed && shotAllowed) {
						zoomPressed = true;
						if (!zoom) {
							Constants.Sensitivity = 5f;
							float fov = Camera.main.fieldOfView;
							fov -= 40f;
							fov = Mathf.Clamp (fov, minFov, maxFov);
							Camera.main.fieldOfView = fov;
							ZoomView.SetActive (true);
							crossHair.SetActive (false);
							zoom = true;
						} else if (zoom) {
							Constants.Sensitivity = 12f;
							float fov = Camera.main.fieldOfView;
							fov += 40f;
							fov = Mathf.Clamp (fov, minFov, maxFov);
							Camera.main.fieldOfView = fov;
							ZoomView.SetActive (false);
							crossHair.SetActive (true);
							zoom = false;
						}
						StartCoroutine ("RefreshZoomCall");
					}
				}
			}
		}
	}
	/// <summary>
	/// The explosion and the vehicle are both removed after explosionLife (2 seconds).
	/// </summary>
	void DestroyVehicle(RaycastHit hit,GameObject vehicle)
	{
		GameObject clone = (GameObject)Instantiate (currentDetonator, hit.point, Quaternion.identity);
		Destroy (clone, explosionLife);
		Destroy(vehicle,explosionLife);
	}
	
	IEnumerator ResetAlarm ()
	{
		yield return new WaitForSeconds (23f);
		AlarmStarted = false;
	}
}
