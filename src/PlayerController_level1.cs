/*
 * Runs the player side of level one. Escape toggles pause, and each new touch is raycast through
 * the HUD camera to find a tagged button; the fire button then casts a second ray from the screen
 * centre through the main camera. A shot kills the enemy it hits and marks it in the shared
 * Destroyed table, except when only one enemy is left, where the shot hands off to the slow-motion
 * bullet. Each frame, CheckTaskPerformed unlocks further movement positions as particular enemies
 * die, and an empty magazine starts a 2-second reload.
 */
using UnityEngine;
using System.Collections;

public class PlayerController_level1 : MonoBehaviour {
	
	public float minFov = 30f;
	public float maxFov = 90f;
	public float sensitivity = 10f;
	public GameObject GameOverLayer;
	public GameObject AlarmPosition;
	public GameObject ZoomView;
	public GameObject crossHair;
	public GameObject currentDetonator;
	public GameObject MissionBriefing;
	public GameObject PauseLayer;
	public GameObject enemyBlood;
	public GameObject[] bullets;
	public GameObject TimerObject;
	public Camera HUDCamera;
	public GameObject Bullet;
	public Camera PlayerCamera;
	public AudioClip Shot;
	public AudioClip Blast;
	public AudioClip Alarm;

	private float explosionLife = 3f;
	private bool zoom;
	public bool shotAllowed;
	private float[] damage = new float[]{0f, 0f, 0f, 0.001f, 0f, 0f, 0.001f, 0f, 0f, 0f, 0.001f, 0f, 0f, 0f, 0.001f, 0f, 0f, 0f};
	private bool zoomPressed;
	private bool IsReloading ;
	private bool AlarmStarted;
	
	private float x;
	private float y;
	/// <summary>
	/// Shots left; bulletsInMag - 1 is also the index of the last visible bullet icon, so bullets
	/// must hold at least Constants.bullet_count entries.
	/// </summary>
	private int bulletsInMag;
	private int EnemyCounter = 0;
	
	private Ray rayButton;
	private Ray rayObject;
	private RaycastHit hitButton;
	private RaycastHit hitObject;
	private GameObject obj;
	private GameObject LastEnemy;

	// Use this for initialization
	void Start () {
		// The game starts in the briefing state; shooting is enabled here, but the
		// ClearInstruction button is what moves the state to In_Game.
		Constants.State = Constants.Game_State.In_Briefing;
		bulletsInMag = Constants.bullet_count;
		for(int i = 0; i < Constants.bullet_count; i++){
			bullets[i].SetActive(true);
		}
		shotAllowed = true;
		AlarmStarted = false;
		zoom = false;
		IsReloading = false;
		EnemyCounter = 0;
	}

	
	// Update is called once per frame
	void Update () {
		// Escape only toggles between In_Game and In_Pause, so it does nothing during the
		// briefing.
		if(Input.GetKeyDown (KeyCode.Escape)){
			if(Constants.State == Constants.Game_State.In_Game){
				Parameters_Level1.GameInProgress = false;
				PauseLayer.SetActive(true);
				shotAllowed = false;
				Time.timeScale = 0;
				gameObject.GetComponent<MouseLooking>().enabled = false;
				Constants.State = Constants.Game_State.In_Pause;
			}else if(Constants.State == Constants.Game_State.In_Pause){
				Parameters_Level1.GameInProgress = true;
				Time.timeScale = 1f;
				PauseLayer.SetActive(false);
				shotAllowed = true;
				gameObject.GetComponent<MouseLooking>().enabled = true;
				Constants.State = Constants.Game_State.In_Game;
			}
		}
		FiringControl ();
		CheckTaskPerformed ();
		// The count refills at once, but IsReloading blocks the fire button until Reload shows the
		// icons again 2 seconds later.
		if(bulletsInMag == 0){
			bulletsInMag = Constants.bullet_count;
			IsReloading = true;
			StartCoroutine("Reload");
		}
	}
	private IEnumerator Reload(){
		yield return new WaitForSeconds(2f);
		for(int i = 0; i < Constants.bullet_count; i++){
			bullets[i].SetActive(true);
		}
		IsReloading = false;
	}
	/// <summary>
	/// Each surviving enemy decides its own alert state at the moment of a shot; destroyed entries
	/// test false and are skipped.
	/// </summary>
	private void CheckIfEnemyIsAlert(){
		foreach(GameObject enemy in Parameters_Level1.Target.Enemies){
			if(enemy){
				enemy.GetComponent<EnemyShoot1>().IsMeAlert();
			}
		}
	}
	/// <summary>
	/// Only when exactly one enemy survives is it stored as the last enemy standing; with more,
	/// LastEnemy just holds the final one iterated.
	/// </summary>
	private void CheckIfLastEnemy(){
		EnemyCounter = 0;
		foreach(GameObject enemy in Parameters_Level1.Target.Enemies){
			if(enemy){
				EnemyCounter++;
				LastEnemy  = enemy;
			}
		}
		if(EnemyCounter == 1){
			Parameters_Level1.Target.LastEnemyStanding = LastEnemy;
		}
	}
	private void FiringControl(){
		// Only touches in the Began phase act, so a held finger presses a button once.
		Touch[] myTouches = Input.touches;
        for(int i = 0;i < Input.touchCount;i ++)
         {
			if(myTouches[i].phase == TouchPhase.Began)
             {
	             rayButton = HUDCamera.ScreenPointToRay(myTouches[i].position);
		         if (Physics.Raycast (rayButton, out hitButton, 100f)){
					if(hitButton.collider.tag == "Striker" && !IsReloading && shotAllowed){
						AudioSource.PlayClipAtPoint(Shot , transform.position , 1.0f);
						// Example: if bullet_count is 5, the first shot from a full magazine hides
						// bullets[4] and leaves 4.
						bullets[bulletsInMag - 1].SetActive(false);
						bulletsInMag -- ;
						CheckIfEnemyIsAlert();
						CheckIfLastEnemy();
					   	x = Screen.width / 2;
	       				y = Screen.height / 2;
	       				rayObject = Camera.main.ScreenPointToRay (new Vector3(x,y,0));
	       				if (Physics.Raycast (rayObject, out hitObject, 1000f)){
		         			if(hitObject.collider.tag == "enemy"){
								// EnemyCounter was taken just before this shot, so 1 means the
								// struck enemy is the only one left.
								if(EnemyCounter != 1){
					   				obj = hitObject.collider.gameObject.transform.parent.gameObject;
			   						// Skips enemies already marked, so a second hit in the 0.5
			   						// seconds before Destroy removes the body adds no more blood
			   						// and does not restart the death animation.
			   						if(!Parameters_Level1.Destroyed[obj]){
										      Instantiate(enemyBlood, hitObject.point , Quaternion.identity);
										      Parameters_Level1.Destroyed[obj] = true;
				   					    	  obj.animation.Play("Die_knocked_backward");
				   					    	  Destroy(obj , 0.5f);
									}
								}else{
									Parameters_Level1.GameInProgress = false;
									shotAllowed = false;
									GetComponent<MouseLooking>().enabled = false;
									Parameters_Level1.Target.LastEnemyStanding = hitObject.collider.gameObject.transform.parent.gameObject;
									Parameters_Level1.Target.LastEnemyStanding.GetComponent<EnemyShoot1>().enabled = false;
									Parameters_Level1.Target.LastEnemyStanding.GetComponent<EnemyMovement1>().enabled = false;
									// The aim point uses the enemy's x and z with the hit's
									// height, so the bullet flies at the spot that was struck.
									Parameters_Level1.LastingEnemy = new Vector3(Parameters_Level1.Target.LastEnemyStanding.transform.position.x
					   					,hitObject.point.y, Parameters_Level1.Target.LastEnemyStanding.transform.position.z);
									Parameters_Level1.ShootBullet = true;
									Bullet.SetActive(true);
									PlayerCamera.enabled = false;
									TimerObject.SetActive(false);
								}
			    	 		}
						}
					}
					
				 	// Requires GameInProgress, so pressing pause again while paused does nothing.
				 	if(hitButton.collider.tag == "PauseButton" && Parameters_Level1.GameInProgress ){
						Parameters_Level1.GameInProgress = false;
						LeadBoltWrapper.LoadInterstitial();
						PauseLayer.SetActive(true);
						shotAllowed = false;
						Time.timeScale = 0;
						gameObject.GetComponent<MouseLooking>().enabled = false;
						Constants.State = Constants.Game_State.In_Pause;
					}
					if(hitButton.collider.tag == "HomeButton"){
						Application.LoadLevel("LevelSelectionScene");
					}
					if(hitButton.collider.tag == "ResumeButton"){
						Constants.State = Constants.Game_State.In_Game;
						Parameters_Level1.GameInProgress = true;
						Time.timeScale = 1f;
						PauseLayer.SetActive(false);
						shotAllowed = true;
						gameObject.GetComponent<MouseLooking>().enabled = true;
					}
					if(hitButton.collider.tag == "ClearInstruction"){
						Constants.State = Constants.Game_State.In_Game;
						Parameters_Level1.GameInProgress = true;
						Time.timeScale = 1f;
						MissionBriefing.SetActive(false);
						TimerObject.SetActive(true);
						TimerObject.GetComponent<canvashandler>().RestartTimer = true;
						gameObject.GetComponent<MouseLooking>().enabled = true;
						shotAllowed = true;
					}
					// Time.timeScale is global and survives a scene load, so it is reset here
					// after pause or game over set it to 0.
					if(hitButton.collider.tag == "RetryButton"){
						Time.timeScale = 1f;
						Application.LoadLevel(Application.loadedLevel);
					}
					if(hitButton.collider.tag == "ContinueGame"){
						Application.LoadLevel("Level2");
					}
					if(hitButton.collider.tag == "ZoomButton"){
						// zoomPressed ignores further zoom touches until RefreshZoomCall clears it
						// half a second later.
						if(!zoomPressed && shotAllowed){
							zoomPressed = true;
							if(!zoom){
								Constants.Sensitivity = 5;
				     			// Zooming takes 40 off the field of view, kept within 30 to 90, so
				     			// 70 becomes 30 and unzooming adds 40 back to 70. Sensitivity is 5
				     			// while zoomed and 12 otherwise.
				     			float fov = Camera.main.fieldOfView;
				     			fov -= 40f;
				     			fov = Mathf.Clamp(fov,minFov,maxFov);
				     			Camera.main.fieldOfView = fov;
					 			ZoomView.SetActive(true);
					 			crossHair.SetActive(false);
					 			zoom = true;
							}else if(zoom){
								Constants.Sensitivity = 12;
					 			float fov = Camera.main.fieldOfView;
				     			fov += 40f;
				     			fov = Mathf.Clamp(fov,minFov,maxFov);
				     			Camera.main.fieldOfView = fov;
					 			ZoomView.SetActive(false);
					 			crossHair.SetActive(true);
					 			zoom = false;	
							}
							StartCoroutine("RefreshZoomCall");
						}
					}
				 }
			 }
		 }
	}
	private IEnumerator RefreshZoomCall(){
		yield return new WaitForSeconds(0.5f);
		zoomPressed = false;
	}
	private IEnumerator ResetAlarm(){
		yield return new WaitForSeconds(23f);
		AlarmStarted = false;
	}

	/// <summary>
	/// The else-if chain tests the highest unlocked position in its order first, so each frame only
	/// that stage's gate enemy is checked. Example: with only position 1 allowed and Enemies[0]
	/// destroyed, positions 2 and 3 unlock; on the next frame position 3 matches, and Enemies[1]
	/// then gates 4 and 5. Position 9 waits for both Enemies[4] and Enemies[5].
	/// </summary>
	private void CheckTaskPerformed(){
		if(PositionAllowed(15)){
			if(Parameters_Level1.Destroyed[Parameters_Level1.Target.Enemies[7]]){
				ReadyForPosition(16);
				ReadyForPosition(17);
				ReadyForPosition(18);
				ReadyForPosition(19);
			}
		}else if(PositionAllowed(14)){
			if(Parameters_Level1.Destroyed[Parameters_Level1.Target.Enemies[6]]){
				ReadyForPosition(15);
			}
		}else if(PositionAllowed(12)){
			if(Parameters_Level1.Destroyed[Parameters_Level1.Target.Enemies[5]]){
				ReadyForPosition(13);
				ReadyForPosition(14);
			}
		}else if(PositionAllowed(11)){
			if(Parameters_Level1.Destroyed[Parameters_Level1.Target.Enemies[4]]){
				ReadyForPosition(12);
			}
		}else if(PositionAllowed(9)){
			if(Parameters_Level1.Destroyed[Parameters_Level1.Target.Enemies[4]] && Parameters_Level1.Destroyed[Parameters_Level1.Target.Enemies[5]]){
				ReadyForPosition(10);
				ReadyForPosition(11);
			}
		}else if(PositionAllowed(6)){
			if(Parameters_Level1.Destroyed[Parameters_Level1.Target.Enemies[3]]){
				ReadyForPosition(7);
				ReadyForPosition(8);
				ReadyForPosition(9);
			}
		}else if(PositionAllowed(5)){
			if(Parameters_Level1.Destroyed[Parameters_Level1.Target.Enemies[2]]){
				ReadyForPosition(6);
			}
		}else if(PositionAllowed(3)){
			if(Parameters_Level1.Destroyed[Parameters_Level1.Target.Enemies[1]]){
				ReadyForPosition(4);
				ReadyForPosition(5);
			}
		}else if(PositionAllowed(1)){
			if(Parameters_Level1.Destroyed[Parameters_Level1.Target.Enemies[0]]){
				ReadyForPosition(2);
				ReadyForPosition(3);
			}
		}
	}
	/// <summary>
	/// Positions are looked up by the waypoint object's name, so each name must be a key in
	/// AllowedPosition.
	/// </summary>
	private bool PositionAllowed(int pos){
		return Parameters_Level1.Player.AllowedPosition[Parameters_Level1.Player.MovementPosition[pos].name];
	}
	private void ReadyForPosition(int number){
		Parameters_Level1.Player.AllowedPosition[Parameters_Level1.Player.MovementPosition[number].name] = true;
		Parameters_Level1.Player.MovementAllowed = true;
	}
}
