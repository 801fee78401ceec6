/*
 * Flies the final-kill bullet: while Parameters_Level1.ShootBullet is true it re-aims at
 * LastingEnemy each frame and moves 200 units per second toward it. Hitting an enemy-tagged
 * collider ends play, hides the bullet, kills and destroys the collider's parent and returns the
 * view to the player camera.
 */
using UnityEngine;
using System.Collections;

public class BulletScript1 : MonoBehaviour
{
    public Camera PlayerCamera;
    public Camera BulletCamera;
    public GameObject GameControllerr;

    // Use this for initialization
    void Start()
    {
         
    }

    // Update is called once per frame
    void Update()
    {
        if (Parameters_Level1.ShootBullet)
        {
            Parameters_Level1.Target.LastEnemyStanding.animation.Play("IDLE");
            transform.LookAt(Parameters_Level1.LastingEnemy);
            transform.Translate(Vector3.forward * 200 * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider obj)
    { 
        if (obj.tag == "enemy")
        {
            Parameters_Level1.GameInProgress = false;
            Parameters_Level1.ShootBullet = false;
            Time.timeScale = 0.1f;
            StartCoroutine(ResetTimer());
            gameObject.renderer.enabled = false;
            gameObject.GetComponent<TrailRenderer>().enabled = false;
            GameObject dead = obj.transform.parent.gameObject;
            dead.animation.Play("Die_knocked_backward");
            Destroy(dead,0.3f); 
            PlayerCamera.enabled = true;
            BulletCamera.enabled = false;
        }
    }
    /// <summary>
    /// WaitForSeconds runs on scaled time, so at timeScale 0.1 the 0.3 s wait lasts about 3 real
    /// seconds before normal speed returns.
    /// </summary>
    IEnumerator ResetTimer()
    {
        yield return new WaitForSeconds(0.3f);
        Time.timeScale = 1f;
    }
}
