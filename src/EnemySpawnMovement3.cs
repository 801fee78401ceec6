/*
 * Controls one enemy soldier in level 3. It registers itself as not hit, then waits until a
 * trigger at position3 or position5 reserves a random free firing spot for it. It walks to that
 * spot, faces the player and fires about once a second, and each shot may shrink the player's
 * health bar. All of this runs only while Parameters_Level3.GameInProgress is true, and once the
 * enemy is marked hit it only plays its death animation.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawnMovement3 : MonoBehaviour
{
	public GameObject Player;
	public float difficulty;
	public AudioClip FireSound;
	public GameObject Blood;
	bool FireShot;
	int BirthPosition;
	int positionToMove;
	float distanceFromPlayer;
	public GameObject HealthBar;
	public GameObject GameOverLayer;
	Ray rayForPlayer;
	RaycastHit hitPlayer;
	float x;
	float y;
	/// <summary>
	/// Damage factor picked at random for each shot. Five of the 21 entries are 0.01 and the rest
	/// are 0, so about one shot in four does any damage.
	/// </summary>
	float[] randomHealthDamage = new float[]{0f, 0f, 0f, 0.01f, 0f, 0f, 0.01f, 0f, 0f, 0.01f, 0f, 0f, 0f, 0.01f, 0f, 0f, 0f, 0.01f, 0f, 0f, 0f};
	void Start ()
	{
		// Keeps the blood overlay's colour but sets its alpha to 0.5, making it half transparent.
		Blood.renderer.material.color = new Color (Blood.renderer.material.color.r, Blood.renderer.material.color.g, Blood.renderer.material.color.b, 0.5f);
		x = y = 0;
		animation.Play ("Run");
		gameObject.tag = "enemy";
		gameObject.name = "Enemy" + Parameters_Level3.TotalEnemiesCreated; 
		positionToMove = -1;
		// Dictionary.Add throws if this object is already a key. PlayerController_Level3 looks up
		// this same gameObject when the enemy is shot.
		Parameters_Level3.Targets.IsHit.Add (gameObject, false);
	}
	
	
	void Update ()
	{
		if (Parameters_Level3.GameInProgress) {
			if (Parameters_Level3.Targets.IsHit [gameObject]) {
				animation.Play ("Die_knocked_backward");
			} else {
				distanceFromPlayer = Vector3.Distance (gameObject.transform.position, Player.transform.position);
				// positionToMove is -1 from Start until a trigger assigns a spot. A value above 0
				// means walk to that spot, and 0 means stand and fire.
				if (positionToMove > 0) {
					move (Parameters_Level3.positions [positionToMove]);
				} else if (positionToMove == 0) {
					animation.Play ("Fire_standing");
					if (!FireShot) {
						Fire ();
					}
				}
			}
		}

	}
	/// <summary>
	/// FireShot stays true for one second after each shot, so Update fires at most about once a
	/// second.
	/// </summary>
	IEnumerator ResetFireShot ()
	{
		yield return new WaitForSeconds (1.0f);
		FireShot = false;
	}
	
	void move (GameObject position)
	{
		gameObject.transform.LookAt (position.transform);
		transform.Translate (Vector3.forward * Time.deltaTime * 4f);
	}
	
	void Fire ()
	{
		FireShot = true;
		x = Screen.width / 2;
		y = Screen.height / 2;
		transform.LookAt (Player.transform);
		DecreaseHealth ();
		animation.Play ("Fire_standing");
		// Volume falls with distance. For example, an enemy 20 units away plays at (60-20)*0.01 =
		// 0.4.
		AudioSource.PlayClipAtPoint (FireSound, Player.transform.localPosition, (60-distanceFromPlayer)*0.01f);
		StartCoroutine(ResetFireShot());
	}
	
	IEnumerator ResetBlood ()
	{
		yield return new WaitForSeconds (1f);
		Blood.SetActive(false);	
	}
	
	/// <summary>
	/// Random.Range with ints excludes the maximum, so the index is 6 to 14. Index k in
	/// Parameters_Level3.positions and the key "position"+k in PositionFree are treated as the same
	/// spot, and the spot is marked taken before the enemy moves.
	/// </summary>
	void AssignRandomPosition ()
	{
		while (true) {
			int randomTrailIndex = Random.Range (6, 15);
			if (Parameters_Level3.PositionFree ["position" + randomTrailIndex]) {
				positionToMove = randomTrailIndex;
				Parameters_Level3.PositionFree ["position" + randomTrailIndex] = false;
				break;
			}
		}
	}
	
	void OnTriggerEnter (Collider obj)
	{
		if (obj.name == "position3") {
			
			AssignRandomPosition ();
		} else if (obj.name == "position5") {
			AssignRandomPosition ();
		} else if (obj.name == "position6") {
			// On reaching its firing spot the enemy turns to the player, fires at once, and
			// switches to standing fire (0).
			transform.LookAt (Player.transform);
			Fire ();
			positionToMove = 0;
			} else if (obj.name == "position7") {
			transform.LookAt (Player.transform);
			Fire ();
			positionToMove = 0;
			} else if (obj.name == "position8") {
			transform.LookAt (Player.transform);
			Fire ();
			positionToMove = 0;
		} else if (obj.name == "position9") {
			transform.LookAt (Player.transform);
			Fire ();
			positionToMove = 0;
		} else if (obj.name == "position10") {
			transform.LookAt (Player.transform);
			Fire ();
			positionToMove = 0;
		} else if (obj.name == "position11") {
			transform.LookAt (Player.transform);
			Fire ();
			positionToMove = 0;
		} else if (obj.name == "position12") {
			transform.LookAt (Player.transform);
			Fire ();
			positionToMove = 0;
		} else if (obj.name == "position13") {
			transform.LookAt (Player.transform);
			Fire ();
			positionToMove = 0;
		} else if (obj.name == "position14") {
			transform.LookAt (Player.transform);
			Fire ();
			positionToMove = 0;
		} else if (obj.name == "position15") {
			transform.LookAt (Player.transform);
			Fire ();
			positionToMove = 0;
		}
	}
	void DecreaseHealth ()
	{
		// Only enemies within 60 units hurt the player. At 20 units a damaging shot removes
		// (80-20)*0.6*0.01 = 0.36 from the bar's x scale.
		if (distanceFromPlayer < 60f) {
			Blood.SetActive (true);
			StartCoroutine(ResetBlood());
			
			float decrease = ((80-distanceFromPlayer) * 0.6f) * randomHealthDamage[Random.Range(0,randomHealthDamage.Length)];
			// The bar can go below zero. The game ends on the next shot within range once x is at
			// or below 0: time freezes, looking is disabled and the bar is clamped to 0.
			if (HealthBar.transform.localScale.x > 0f) {
				HealthBar.transform.localScale += new Vector3 (-decrease, 0f, 0f);
			} else {
				ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
				Parameters_Level3.GameInProgress = false;
				GameOverLayer.SetActive (true);
				Time.timeScale = 0;
				Player.GetComponent<MouseLooking> ().enabled = false;
				HealthBar.transform.localScale = new Vector3 (0f, HealthBar.transform.localScale.y, HealthBar.transform.localScale.z);
			}
		}
	}
}
