/*
 * Flies a projectile toward Parameters_Level3.LastingEnemy at 80 units per second while
 * Parameters_Level3.ShootBullet is set. On touching a collider tagged enemy, it clears the flag,
 * slows time to 0.1, kills and destroys the collider's parent, hides itself and switches back to
 * the player camera.
 */
using UnityEngine;
using System.Collections;

public class BulletScript3 : MonoBehaviour {

    public Camera PlayerCamera,BulletCamera;
    public GameObject GameControllerr;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Parameters_Level3.ShootBullet)
        {
            Parameters_Level3.Targets.LastEnemyStanding.animation.Play("IDLE");
            transform.LookAt(Parameters_Level3.LastingEnemy);
            transform.Translate(Vector3.forward * 80 * Time.deltaTime);
        }
	}
    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "enemy")
        {
            Parameters_Level3.ShootBullet = false;
            Time.timeScale = 0.1f;
            GameObject dead = obj.transform.parent.gameObject;
            dead.animation.Play("Die_knocked_backward");
            StartCoroutine(ResetTimer());
            gameObject.renderer.enabled = false;
            gameObject.GetComponent<TrailRenderer>().enabled = false;
            Destroy(dead, 0.3f);
            PlayerCamera.enabled = true;
            BulletCamera.enabled = false;
        }
    }
    IEnumerator ResetTimer()
    {
        // This wait runs in scaled time, so at timeScale 0.1 the 0.3 s pause lasts about 3 real
        // seconds before normal speed returns.
        yield return new WaitForSeconds(0.3f);
        Time.timeScale = 1;
    }
}
