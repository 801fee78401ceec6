/*
 * While the shared level-two shoot flag is set, the bullet flies toward the stored last-enemy
 * point at 80 units per second. Hitting an enemy-tagged trigger stops it, hides it, briefly slows
 * time, kills the enemy's parent object and restores the player camera.
 */
using UnityEngine;
using System.Collections;

public class BulletScript2 : MonoBehaviour {
	public Camera PlayerCamera;
	public Camera BulletCamera;
	public GameObject GameControllerr;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Parameters_Level2.ShootBullet){
			Parameters_Level2.Targets.LastEnemyStanding.animation.Play("IDLE");
			transform.LookAt (Parameters_Level2.LastingEnemy);
			transform.Translate(Vector3.forward * 80.0f * Time.deltaTime);
		}
	}
	void OnTriggerEnter(Collider obj){
		if (obj.tag == "enemy"){		
			Parameters_Level2.ShootBullet = false;
			Time.timeScale = 0.1f;
			StartCoroutine(ResetTimer());
			gameObject.renderer.enabled = false;
			gameObject.GetComponent<TrailRenderer >().enabled = false;
			GameObject dead = obj.transform.parent.gameObject;
			dead.animation.Play("Die_knocked_backward");
			Destroy(dead , 0.3f);
			PlayerCamera.enabled = true;
			BulletCamera.enabled = false;
		}
	}
	private IEnumerator ResetTimer(){
		// WaitForSeconds counts scaled time, so at a time scale of 0.1 this wait lasts about 3
		// real seconds.
		yield return new WaitForSeconds(0.3f);
		Time.timeScale = 1f;
	}
}
