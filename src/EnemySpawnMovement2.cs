/*
 * Controls one spawned enemy. It runs between named trigger points, stops to fire at the player,
 * and claims one of two shared firing spots. Trigger entries set positionToMove, and Update either
 * walks toward the matching waypoint or, at 0, fires whenever FireShot is clear. The slots
 * position5 and position10 in Parameters_Level2.PositionFree are claimed on reaching position8 or
 * position9 and released in OnDisable. Each shot from within 60 units can shrink the shared health
 * bar, and a shot at an empty bar shows the game-over layer and stops time.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawnMovement2: MonoBehaviour {

	public GameObject Player,Position5,Position6,Position7,Position8,Position9,Position10;
	public float difficulty;
	public AudioClip FireSound;
	public GameObject Blood;
	
	/// <summary>
	/// Fire sets this and ResetFireShot clears it one second later, so a standing enemy fires at
	/// most once per second of game time.
	/// </summary>
	bool FireShot;
	/// <summary>
	/// For positionToMove, 0 means stand and fire, -1 means idle until a trigger, and 5, 8, 9 or 10
	/// means walk to that waypoint. positionOccupied remembers the claimed slot and is 0 when none
	/// is held.
	/// </summary>
	int BirthPosition,positionToMove,positionOccupied;
	float distanceFromPlayer;
	

	public GameObject HealthBar;
	public GameObject GameOverLayer;
	
	/// <summary>
	/// A damage factor is picked at random for each shot. 5 of the 21 entries are 0.01 and the rest
	/// are 0, so most shots leave health unchanged.
	/// </summary>
	float[] randomHealthDamage = new float[] { 0.00f, 0.00f, 0.00f, 0.01f, 0.00f, 0.00f, 0.01f, 0.00f, 0.00f, 0.01f,0.00f,0.00f, 0.00f, 0.01f,0.00f,0.00f, 0.00f, 0.01f, 0.00f, 0.00f, 0.00f };
	Ray rayForPlayer;
	RaycastHit hitPlayer;
    float x, y;
    bool Initialized;
	void Start()
	{
		// Keeps the blood overlay's colour but sets its alpha to 0.5.
		Blood.renderer.material.color = new Color(Blood.renderer.material.color.r, Blood.renderer.material.color.g, Blood.renderer.material.color.b,0.5f);
		x = y = 0;
		animation.Play("Fire_Runing");
		gameObject.tag = "enemy";
		StartCoroutine("Initialize");
		positionToMove = -1;
	}
    IEnumerator Initialize()
    { 
        // The enemy is added to the shared IsHit table two seconds after spawning. The player's
        // shot handler indexes IsHit by this object, so it relies on this entry.
        yield return new WaitForSeconds(2);
        Parameters_Level2.Targets.IsHit.Add(gameObject, false);
    }
	// Update is called once per frame
	void Update () {
		distanceFromPlayer = Vector3.Distance(gameObject.transform.position,Player.transform.position);
		// The value -1 set in Start, like any unmatched value, falls through every branch, so a
		// fresh enemy does nothing until a trigger changes it.
		if (positionToMove == 8)
		{
			move(Position8);
		}
		else if (positionToMove == 9)
		{
			move(Position9);
		}
		else if (positionToMove == 10)
		{
			move(Position10);
		}
		else if (positionToMove == 5)
		{
			move(Position5);
		}
		else if (positionToMove == 0 && !FireShot)
		{
			Fire();
		}	 
	}
	IEnumerator ResetFireShot()
	{
		yield return new WaitForSeconds(1);
		FireShot = false;
	}
	void move(GameObject position)
	{
		gameObject.transform.LookAt(position.transform);
		// Moves 4 units per second of scaled time toward the waypoint, so at timeScale 0 the enemy
		// stands still.
		transform.Translate(Vector3.forward * Time.deltaTime * 4);
	}
	void Fire()
	{
		FireShot = true;
        x = Screen.width / 2;
        y = Screen.height / 2;
		transform.LookAt(Player.transform);
		DecreaseHealth();
		animation.Play("Fire_standing");
		// Volume falls with distance: at 20 units it is (60-20)*0.01 = 0.4.
		AudioSource.PlayClipAtPoint(FireSound, Player.transform.localPosition, (60 - distanceFromPlayer) * 0.01f) ;
		StartCoroutine(ResetFireShot());
	}
	IEnumerator ResetBlood()
    {
		yield return new WaitForSeconds(2);
		Blood.SetActive(false);
    }
	void OnTriggerEnter(Collider obj)
	{
		
		if (obj.name == "position6")
		{
			positionToMove = 8;
		}
		else if (obj.name == "position7")
		{
			positionToMove = 9;
		}
		else if (obj.name == "position8")
		{
			positionToMove = 0;
			Fire();
			// Integer Random.Range excludes the maximum, so it yields 9, 10 or 11. This branch,
			// which tries position10 first, is taken one time in three; otherwise position5 is
			// tried first.
			if (Random.Range(9,12) < 10)
			{
				// Assumes GameManager2 added keys named exactly position5 and position10. If both
				// are taken, the enemy stays at 0 and keeps firing from here.
				if (Parameters_Level2.PositionFree["position10"] == true)
				{
					Parameters_Level2.PositionFree["position10"] = false;
					positionOccupied = 10;
					// The slot is claimed before the one-second delay, so another enemy arriving
					// meanwhile already sees it taken.
					StartCoroutine(NextPosition(10));
				}
				else if (Parameters_Level2.PositionFree["position5"] == true)
				{
					Parameters_Level2.PositionFree["position5"] = false;
					StartCoroutine(NextPosition(5));
					positionOccupied = 5;
				}
			}
			else
			{
				if (Parameters_Level2.PositionFree["position5"] == true)
				{
					Parameters_Level2.PositionFree["position5"] = false;
					StartCoroutine(NextPosition(5));
					positionOccupied = 5;
				}
				else if (Parameters_Level2.PositionFree["position10"] == true)
				{
					Parameters_Level2.PositionFree["position10"] = false;
					StartCoroutine(NextPosition(10));
					positionOccupied = 10;
				}
			}
			
		}
		else if (obj.name == "position9")
		{
            positionToMove = 0;
			Fire();
			if (Random.Range(9, 12) < 10)
			{
				if (Parameters_Level2.PositionFree["position10"] == true)
				{
					Parameters_Level2.PositionFree["position10"] = false;
					StartCoroutine(NextPosition(10));
					positionOccupied = 10;
				}
				else if (Parameters_Level2.PositionFree["position5"] == true)
				{
					Parameters_Level2.PositionFree["position5"] = false;
					StartCoroutine(NextPosition(5));
					positionOccupied = 5;
				}
			}
			else
			{
				if (Parameters_Level2.PositionFree["position5"] == true)
				{
					Parameters_Level2.PositionFree["position5"] = false;
					StartCoroutine(NextPosition(5));
					positionOccupied = 5;
				}
				else if (Parameters_Level2.PositionFree["position10"] == true)
				{
					Parameters_Level2.PositionFree["position10"] = false;
					StartCoroutine(NextPosition(10));
					positionOccupied = 10;
				}
			}		

		}
		else if (obj.name == "position10")
		{
			transform.LookAt(Player.transform);
			Fire();
			positionToMove = 0;
		}
		else if (obj.name == "position5")
		{
			transform.LookAt(Player.transform);
			Fire();
			positionToMove = 0;
		}
	}
	IEnumerator NextPosition(int pos)
	{
		yield return new WaitForSeconds(1);
		animation.Play("Fire_Runing");
		positionToMove = pos;
	}
	void OnDisable()
	{
		// Frees the claimed slot when the enemy is disabled or destroyed so later spawns can take
		// it. An enemy that never claimed a slot has 0 here and frees nothing.
		if (positionOccupied == 5)
		{
			Parameters_Level2.PositionFree["position5"] = true;
		}
		else if (positionOccupied == 10)
		{
			Parameters_Level2.PositionFree["position10"] = true;
		}
	}
	void DecreaseHealth()
	{
		if (distanceFromPlayer < 60)
		{
			Blood.SetActive(true);
			StartCoroutine(ResetBlood());
			// Example: at 30 units with a 0.01 pick, (60-30)*0.6*0.01 = 0.18 is taken off the
			// bar's x scale.
			float decreaseLength = (distanceFromPlayer < 60) ? ((60 - distanceFromPlayer) * 0.6f * randomHealthDamage[Random.Range(0, randomHealthDamage.Length)]) : 0;
			// One shot can push the bar below zero. Game over comes on the next in-range shot,
			// once x is no longer positive, and x is then pinned at 0.
			if (HealthBar.transform.localScale.x > 0.0f)
			{
                HealthBar.transform.localScale += new Vector3(-decreaseLength, 0, 0);

			}
			else
			{
				ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
				Parameters_Level2.GameInProgress = false;
                GameOverLayer.SetActive(true);
				// Stopping time also halts every Translate-based movement and every scaled-time
				// wait in all scripts.
				Time.timeScale = 0;
    			Player.GetComponent<MouseLooking>().enabled = false;
				HealthBar.transform.localScale = new Vector3(0, HealthBar.transform.localScale.y, HealthBar.transform.localScale.z);
   			}
		}
	}

}
