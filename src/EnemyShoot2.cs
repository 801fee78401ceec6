/*
 * Shoots at the player while alert. Outside code calls IsMeAlert, which latches the alert flag
 * from the current distance. From then on, unless the level's Destroyed table marks this enemy by
 * name, each Update turns off its patrol script, faces the player, deals health-bar damage and
 * plays the shot. A 2-second Reload gates the next shot. Damage and game-over handling work as in
 * EnemyController2.DecreaseHealth.
 */
using UnityEngine;
using System.Collections;

public class EnemyShoot2 : MonoBehaviour {
	public GameObject Player;
	public GameObject Blood;
	public GameObject HealthBar;
	public GameObject GameOverLayer;
	public AudioClip FireSound;
	
	private bool MovementAllowed = true;
	private bool IsAnimationStarted;
	private bool ArrivedAtPosition;
	private bool HasFired;
	private bool AmIAlert;
	private float[] randomHealthDamage = new float[]{0f,0f,0f,0.01f,0f,0f,0.01f,0f,0f,0.01f,0f,0f,0f,0.01f,0f,0f,0f,0.01f,0f,0f,0f};
	private float distanceFromPlayer;

	// Use this for initialization
	void Start () {
		IsAnimationStarted = false;
		ArrivedAtPosition = false;
		MovementAllowed = true;
		HasFired = false;
		AmIAlert = false;
	}
	
	// Update is called once per frame
	void Update () {
		distanceFromPlayer = Vector3.Distance(gameObject.transform.position , Player.transform.position);
		if(AmIAlert && !Parameters_Level2.Destroyed[gameObject.name]){
			if(gameObject.GetComponent<EnemyMovement2>()){
				gameObject.GetComponent<EnemyMovement2>().enabled = false;
			}
			// HasFired stays true until Reload clears it, so a shot fires at most once every 2
			// seconds rather than every frame.
			if(!HasFired){
				HasFired = true;
				transform.LookAt(Player.transform);
				DecreaseHealth();
				animation.Play("Fire_standing");
				AudioSource.PlayClipAtPoint(FireSound , gameObject.transform.position , 1.0f);
				StartCoroutine(Reload());
			}
		}
		if(Parameters_Level2.Destroyed[gameObject.name]){
			animation.Play("Die_knocked_backward");
		}
	}
	
	public void IsMeAlert(){
		// Uses the distance from the latest Update. The flag changes only when this is called, so
		// the enemy stays alert after the player moves beyond 45 units until the next call.
		if(distanceFromPlayer < 45){
			AmIAlert = true;
		}else{
			AmIAlert = false;
		}
	}
	private IEnumerator Reload(){
		yield return new WaitForSeconds(2f);
		HasFired = false;
	}
	
	private void DecreaseHealth(){
		if(distanceFromPlayer < 60){
			
			Blood.SetActive(true);
			StartCoroutine(ResetBlood());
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
	private IEnumerator ResetBlood(){
		yield return new WaitForSeconds(1f);
		Blood.SetActive(false);
	}
}
