/*
 * Each frame the enemy measures its distance to the player. Under the level-wide red alert and
 * within 60 units, it queues a shot that lands 2 seconds later: the shot shrinks the player's
 * health bar, plays the fire sound and animation, and flags the player as hit. HasFired allows
 * only one queued shot at a time, and an enemy named Enemy1 never fires. A hit that finds the bar
 * already at zero width ends the game.
 */
using UnityEngine;
using System.Collections;

public class EnemyController2 : MonoBehaviour {
	public GameObject Blood;
	public GameObject GameOverLayer;
	public GameObject Player;
	public GameObject HealthBar;
	public AudioClip FireSound;
	
	/// <summary>
	/// Five of the 21 entries are 0.01 and the rest are 0, so roughly one shot in four does damage.
	/// </summary>
	private float[] randomHealthDamage = new float[]{0f,0f,0f,0.01f,0f,0f,0.01f,0f,0f,0.01f,0f,0f,0f,0.01f,0f,0f,0f,0.01f,0f,0f,0f};
	private float distanceFromPlayer;
	private bool HasFired;
	// Use this for initialization
	void Start () {
		animation.Play("IDLE");
	}
	
	// Update is called once per frame
	void Update () {
		distanceFromPlayer = Vector3.Distance(gameObject.transform.position , Player.transform.position);
		if(isAlert()){
			if(distanceFromPlayer < 60){
				InitiateFiring();
			}else{
				StartCoroutine(Normalize());
			}
		}
	}
	private void InitiateFiring(){
		if(gameObject.name != "Enemy1" && !HasFired){
			HasFired = true;
			StartCoroutine(StartFiring());
		}
	}
	private IEnumerator StartFiring(){
		yield return new WaitForSeconds(2f);
		DecreaseHealth();
		AudioSource.PlayClipAtPoint(FireSound , gameObject.transform.position , 1.0f);
		animation.Play ("Fire_squat");
		Parameters_Level2.Player.Hit = true;
		HasFired = false;
	}
	
	private bool isAlert(){
		if(Parameters_Level2.EnemiesRedAlert && distanceFromPlayer < 60f){
			return true;
		}
		return false;
	}
	private IEnumerator Normalize(){
		yield return new WaitForSeconds(3f);
		if(distanceFromPlayer < 60){
			animation.Play("IDLE");
		}
	}
	private IEnumerator ResetBlood(){
		yield return new WaitForSeconds(1f);
		Blood.SetActive(false);
	}

	private void DecreaseHealth(){
		if(distanceFromPlayer < 60){
			
			Blood.SetActive(true);
			StartCoroutine(ResetBlood());
			// Random.Range with ints excludes the upper bound, so every index can be picked.
			// Example: at 40 units, a damaging shot takes (60 - 40) * 0.6 * 0.01 = 0.12 off the
			// bar's x scale.
			float newScale = (60 - distanceFromPlayer) * 0.6f * randomHealthDamage[Random.Range(0 ,randomHealthDamage.Length)];
			if(HealthBar.transform.localScale.x > 0){
				HealthBar.transform.localScale += new Vector3(-newScale,0,0);
			}else{
				ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
				Parameters_Level2.GameInProgress = false;
				GameOverLayer.SetActive(true);
				Time.timeScale = 0f;
				Player.gameObject.GetComponent<MouseLooking>().enabled = false;
				HealthBar.transform.localScale = new Vector3(0,HealthBar.transform.localScale.y ,HealthBar.transform.localScale.z);
			}
		}
	}
}
