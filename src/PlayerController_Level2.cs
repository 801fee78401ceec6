/*
 * Handles the player's touch input for a level: firing, zoom, pause, menu buttons and progress
 * between positions. Each Update toggles pause on Escape, refills an empty magazine, advances the
 * stage chain in CheckTaskPerformed, then processes touches in FiringControl. Shots raycast from
 * the screen centre and mark hit enemies in the shared IsHit and Destroyed tables, which
 * CheckTaskPerformed reads to unlock the next position. When the last enemy is shot, a bullet
 * sequence takes over instead of a direct kill.
 */
using UnityEngine;
using System.Collections;

public class PlayerController_Level2 : MonoBehaviour
{
	// variables
	public float minFov = 30.0f; // minimum zoom level
	public float maxFov = 90.0f; // maximum zoom level
	public float sensitivity = 10.0f; // sensitivity for zooming
	public Camera HUDCamera;
	public GameObject AlarmPosition;
	public GameObject[] bullets;
	
	public GameObject enemyBlood;
	public GameObject PauseLayer, GameOverLayer, MissionBriefing, ZoomView, crossHair;
	public AudioClip Shot, Blast,Alarm;
    public GameObject currentDetonator;
	public Camera PlayerCamera;
    public GameObject Bullet;
	public GameObject[] Enemies;
	public bool shotAllowed;

	bool zoom = false,AlarmStarted = false, hasRun = false;
	float[] damage = new float[]{0.000f, 0.000f, 0.000f, 0.001f, 0.000f, 0.000f, 0.001f, 0.000f, 0.000f, 0.000f,0.001f, 0.000f, 0.000f, 0.000f,0.001f, 0.000f, 0.000f, 0.000f};
	float explosionLife = 3;
	/// <summary>
	/// IsReloading blocks firing during the one-second magazine refill, and shotFired blocks
	/// another shot until ReloadBullet clears it. zoomPressed holds off a second zoom press for
	/// half a second.
	/// </summary>
	bool IsReloading = false, shotFired = false,zoomPressed = false;
	int bulletsInMag = 0, TaskDone = 0;
    float x, y;
    Ray rayButton,rayObject;
    RaycastHit hitButton,hitObject;
    GameObject obj;
	int EnemyCounter;
	GameObject LastEnemy;
     
	// start function to set initial values
	void Start()
	{
		// Expects bullets to hold at least Constants.bullet_count icons. Each shot hides the icon
		// at the current count minus one.
		bulletsInMag = Constants.bullet_count;

		for (int i = 0; i < Constants.bullet_count; i++)
		{
			bullets[i].SetActive(true);
		}
		zoomPressed = false;
		IsReloading = false;
		shotFired = false;
		AlarmStarted = false;
		zoom = false;
		TaskDone = 0;
		hasRun = false;
	}
	// update function to check for events (mouse inputs and keystrokes, etc)
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape switches between in-game and paused through Constants.State; in any other
			// state it does nothing.
			if (Constants.State == Constants.Game_State.In_Game)
			{
				Parameters_Level2.GameInProgress = false;
				PauseLayer.SetActive(true);
				shotAllowed = false;
				Time.timeScale = 0;
				gameObject.GetComponent<MouseLooking>().enabled = false;
				Constants.State = Constants.Game_State.In_Pause;
			}
			else if (Constants.State == Constants.Game_State.In_Pause)
			{
				Parameters_Level2.GameInProgress = true;
				Time.timeScale = 1;
				PauseLayer.SetActive(false);
				shotAllowed = true;
				gameObject.GetComponent<MouseLooking>().enabled = true;
				Constants.State = Constants.Game_State.In_Game;
			}
		}
		// The count is refilled at once, but IsReloading keeps shots blocked until ReloadMag shows
		// the icons again one second later in scaled time.
		if (bulletsInMag == 0)
		{
			bulletsInMag = Constants.bullet_count;
			IsReloading = true;
			StartCoroutine("ReloadMag");
		}
		
		CheckTaskPerformed();
        FiringControl();
	}
	IEnumerator ReloadBullet(float reloadTime)
	{
		yield return new WaitForSeconds(reloadTime);
		shotFired = false;
	}
	IEnumerator RefreshZoomCall()
	{
		yield return new WaitForSeconds(0.5f);
		zoomPressed = false;
	}
	IEnumerator ReloadMag()
	{
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < Constants.bullet_count; i++)
		{
			 bullets[i].SetActive(true);
		}
		IsReloading = false;
		
	}
    void CheckIfLastEnemy()
    {
        EnemyCounter = 0;
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("enemy"))
        {
            if (g)
            {
                EnemyCounter++;
                LastEnemy = g;
            }
        }
        // Two are subtracted before the test. For example, with 3 live objects tagged enemy the
        // count becomes 1, and the last one found is stored as LastEnemyStanding.
        EnemyCounter -= 2;
		if(EnemyCounter == 1)
		{
			Parameters_Level2.Targets.LastEnemyStanding = LastEnemy;
		}
    }
    void CheckIfEnemyIsAlert()
    {
        // Destroyed entries in Enemies compare false and are skipped. Each remaining enemy that
        // has EnemyShoot2 gets IsMeAlert.
        foreach (GameObject g in Enemies)
        {
            if(g)
            {
                if(g.GetComponent<EnemyShoot2>())
                {
                    g.GetComponent<EnemyShoot2>().IsMeAlert();
                }
            }
        }
    }
    void FiringControl()
    {
    	Touch[] myTouches = Input.touches;
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(myTouches[i].phase == TouchPhase.Began)
			{
				// if we hit the fire button
		        rayButton = HUDCamera.ScreenPointToRay(myTouches[i].position);
		        // Buttons are colliders seen by the HUD camera within 100 units. The collider's
		        // tag picks the action below, and a collider carries only one tag.
		        if (Physics.Raycast(rayButton, out hitButton, 100))
		        {
		            if (hitButton.collider.tag == "Striker")
		            {
		                // All three guards must pass: no shot pending, no reload under way, and
		                // shooting enabled by the briefing, pause or last-enemy flow.
		                if (!shotFired && !IsReloading && shotAllowed)
		                {
	                         Debug.Log("Current Enemies: " + Parameters_Level2.CurrentEnemies);
	                         Debug.Log("Total Enemies: " + Parameters_Level2.TotalEnemiesCreated);
		                    shotFired = true;
		                    // A zero-second wait still resumes on a later frame, so at most one
		                    // shot fires per frame.
		                    StartCoroutine(ReloadBullet(0));
		                    // Integer division: on a 1025-pixel-wide screen x is 512, so the ray
		                    // starts at the screen centre.
		                    x = Screen.width / 2;
		                    y = Screen.height / 2;
		                    CheckIfLastEnemy();
		                    CheckIfEnemyIsAlert();
		                    rayObject = Camera.main.ScreenPointToRay(new Vector3(x, y, 0));
		                    AudioSource.PlayClipAtPoint(Shot, transform.position, 0.3f);
		                    // bulletsInMag counts down, so index bulletsInMag-1 is the last icon
		                    // still shown. Update refills the magazine when the count reaches 0.
		                    bullets[bulletsInMag - 1].SetActive(false);
							bulletsInMag--;
		                    if (Physics.Raycast(rayObject, out hitObject, 1000))
		                    {
		                        if (hitObject.collider.tag == "enemy")
		                        {
									// The normal kill path applies while spawning can go on (fewer
									// than 11 created) or more than one enemy is alive. For
									// example, 11 created with 1 alive takes the else branch.
									if (Parameters_Level2.TotalEnemiesCreated < 11 || Parameters_Level2.CurrentEnemies > 1) //There are still enemies to be created
									{
										// Colliders sit on child objects, so the enemy is the
										// parent, which is the key for IsHit and Destroyed.
										obj = hitObject.collider.gameObject.transform.parent.gameObject;
										// The hit flag keeps a second shot during the 0.5 s before
										// destruction from lowering CurrentEnemies again.
										if (!Parameters_Level2.Targets.IsHit[obj])
										{
											Parameters_Level2.Targets.IsHit[obj] = true;
											Parameters_Level2.CurrentEnemies--;
											Instantiate(enemyBlood, hitObject.point, Quaternion.identity);
											// CheckTaskPerformed watches these Destroyed flags to
											// unlock positions.
											Parameters_Level2.Destroyed[obj.name] = true;
											obj.animation.Play("Die_knocked_backward");
											Destroy(obj, 0.5f);
										}
									}
									else //Zoom into last enemy
									{
                                        shotAllowed = false;
										gameObject.GetComponent<MouseLooking>().enabled = false;
										Parameters_Level2.Targets.IsHit[obj] = true;
										Parameters_Level2.CurrentEnemies--;
										Parameters_Level2.Targets.LastEnemyStanding = hitObject.collider.gameObject.transform.parent.gameObject;
										if(Parameters_Level2.Targets.LastEnemyStanding.GetComponent<EnemyMovement2>())
										Parameters_Level2.Targets.LastEnemyStanding.GetComponent<EnemyMovement2>().enabled = false;
										// The bullet aims at the enemy's ground position but at
										// the height of the hit point.
										Parameters_Level2.LastingEnemy = new Vector3(Parameters_Level2.Targets.LastEnemyStanding.transform.position.x, hitObject.point.y, Parameters_Level2.Targets.LastEnemyStanding.transform.position.z);
										Parameters_Level2.ShootBullet = true;
										Bullet.SetActive(true);
										PlayerCamera.enabled = false;
		                                
									}

		                        }
		                    }
		                }
		            }
		            // The pause button needs GameInProgress, so it is ignored while the briefing
		            // or the game-over layer is up.
		            if (hitButton.collider.tag == "PauseButton" && Parameters_Level2.GameInProgress)
		            {
		                
		                Parameters_Level2.GameInProgress = false;
		                LeadBoltWrapper.LoadInterstitial();
						PauseLayer.SetActive(true);
		                shotAllowed = false;
		                Time.timeScale = 0;
		                gameObject.GetComponent<MouseLooking>().enabled = false;
		                Constants.State = Constants.Game_State.In_Pause;
		            }
		            if (hitButton.collider.tag == "HomeButton")
		            {
		                Application.LoadLevel("LevelSelectionScene");
		            }
		            if (hitButton.collider.tag == "ResumeButton")
		            {
						Parameters_Level2.GameInProgress = true;
		                Time.timeScale = 1;
		                PauseLayer.SetActive(false);
		                shotAllowed = true;
		                gameObject.GetComponent<MouseLooking>().enabled = true;
		                Constants.State = Constants.Game_State.In_Game;
		            }
		            // Closing the briefing is what first starts time and enables looking and
		            // shooting.
		            if (hitButton.collider.tag == "ClearInstruction")
		            {
						Parameters_Level2.GameInProgress = true;
		                Time.timeScale = 1;
		                MissionBriefing.SetActive(false);
		                gameObject.GetComponent<MouseLooking>().enabled = true;
		                shotAllowed = true;
		            }
		            if (hitButton.collider.tag == "RetryButton")
		            {
		                Application.LoadLevel("Level2");
		            }
		            if (hitButton.collider.tag == "ContinueGame")
		            {
		                Application.LoadLevel("Level3");
		            }
		            if (hitButton.collider.tag == "ZoomButton")
		            {
		                // The half-second cooldown runs in scaled time, and shotAllowed is false
		                // while paused, so zoom is accepted only during play.
		                if (!zoomPressed && shotAllowed)
		                {
							zoomPressed = true;
		                    if (!zoom) // Zoom In
		                    {
		                        // Look sensitivity drops to 5 while zoomed in and is set to 12 on
		                        // zoom-out.
		                        Constants.Sensitivity = 5f;
		                        float fov = Camera.main.fieldOfView;
		                        // Example: from 60, zooming in gives 20, which is clamped to 30;
		                        // zooming out then gives 70, so a clamped zoom does not return to
		                        // the starting field of view.
		                        fov -= 40;
		                        // clamp the fov to the minimum and maximum levels
		                        fov = Mathf.Clamp(fov, minFov, maxFov);
		                        // apply to the main camera
		                        Camera.main.fieldOfView = fov;
		                        // activate the zoomed in view
		                        ZoomView.SetActive(true);
		                        crossHair.SetActive(false);
		                        zoom = true;
		                    }
		                    else if (zoom) // Zoom Out
		                    {
		                        Constants.Sensitivity = 12f;
		                        float fov = Camera.main.fieldOfView;
		                        fov += 40;
		                        // clamp the fov to the minimum and maximum levels
		                        fov = Mathf.Clamp(fov, minFov, maxFov);
		                        // apply to main camera
		                        Camera.main.fieldOfView = fov;
		                        // activate the zoomed out view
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
	IEnumerator ResetAlarm()
	{
		// While the alert condition holds, the alarm clip replays at most once every 23 seconds of
		// scaled time.
		yield return new WaitForSeconds(23f);
		AlarmStarted = false;
	}
	void CheckTaskPerformed()
	{
		// Stages are checked from the furthest unlocked position back, so only the latest stage's
		// target is tested each frame. Position 3 unlocks together with 4 and has no check of its
		// own.
		if (PositionAllowed(4))
		{
			// Targets.Enemies[n] is the n-th name registered by GameManager2, enemies before
			// tents. Destroying the target at the last stage raises the alert that starts
			// reinforcements.
			if (Parameters_Level2.Destroyed[Parameters_Level2.Targets.Enemies[3]])
			{
				Parameters_Level2.EnemiesRedAlert = true;
				if (!AlarmStarted)
				{
					AudioSource.PlayClipAtPoint(Alarm, AlarmPosition.transform.position, 1f);
					StartCoroutine(ResetAlarm());
					AlarmStarted = true;
				}
			}
		}
		else if (PositionAllowed(2))
		{
             if (Parameters_Level2.Destroyed[Parameters_Level2.Targets.Enemies[2]])
                {
                    ReadyForPosition(3);
                    ReadyForPosition(4);
                }
		}
		else if (PositionAllowed(1))
		{
            if (Parameters_Level2.Destroyed[Parameters_Level2.Targets.Enemies[1]])
            {
                ReadyForPosition(2);
            }
		}
		else if (PositionAllowed(0))
		{
            if (Parameters_Level2.Destroyed[Parameters_Level2.Targets.Enemies[0]])
			{
				ReadyForPosition(1);
			}
		}

	}
	bool PositionAllowed(int pos)
	{
		// Throws if the index is past the end of MovementPosition or the name is missing from
		// AllowedPosition. Both are filled from the same Positions array.
		return Parameters_Level2.Player.AllowedPosition[Parameters_Level2.Player.MovementPosition[pos].name];
	}
	void ReadyForPosition(int number)
	{
        Parameters_Level2.Player.AllowedPosition[Parameters_Level2.Player.MovementPosition[number].name] = true;
        // Each unlock also sets MovementAllowed.
        Parameters_Level2.Player.MovementAllowed = true;
	}
}
