using UnityEngine;
using System.Collections;

public class EnemyShoot1 : MonoBehaviour {

    public GameObject Partner, Position, Player, Blood, HealthBar, GameOverLayer;
    public AudioClip FireSound;

    private bool IsAnimationStarted, ArrivedAtPosition, HasFired, AmIAlert, MovementAllowed = true;
    private float distanceFromPlayer ;
    private float[] randomHealthDamage = { 0, 0, 0, 0.01f, 0, 0, 0.01f, 0, 0, 0.01f, 0,0,0,0.01f,0,0,0,0.01f,0,0,0 };

	// Use this for initialization
	void Start () 
    {
        IsAnimationStarted = false;
        ArrivedAtPosition = false;
        MovementAllowed = true;
        HasFired = false;
        AmIAlert = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        distanceFromPlayer = Vector3.Distance(gameObject.transform.position, Player.transform.position);
        if ((!Partner || AmIAlert) && !Parameters_Level1.Destroyed[gameObject])
        {
            if(gameObject.GetComponent<EnemyMovement1>())
            {
                gameObject.GetComponent<EnemyMovement1>().enabled = false;
            }
            if (MovementAllowed)
            {
                move();
            }
            if(!IsAnimationStarted)
            {
                animation.Play("Run");
                IsAnimationStarted = true;
            }
            if (ArrivedAtPosition && (!HasFired))
            {
                HasFired = true;
                DecreaseHealth();
                animation.Play("Fire_squat");
                AudioSource.PlayClipAtPoint(FireSound, gameObject.transform.position, 1f);
                StartCoroutine(Reload());
            }
        }
        if (Parameters_Level1.Destroyed[gameObject])
        {
            animation.Play("Die_knocked_backward");
        }
	}
    
    public void IsMeAlert()
    {
        if (distanceFromPlayer < 35)
        {
            AmIAlert = true;
        }
        else
        {
            AmIAlert = false;
        }
    }

    IEnumerator Reload()
    {
        yield return new WaitForSeconds(2f);
        HasFired = false;
    }

    void move()
    {
        transform.LookAt(Position.transform);
        
        transform.Translate(Vector3.forward * Time.deltaTime * 5);
    }

    void DecreaseHealth()
    {
        if (distanceFromPlayer < 60)
        {
            Blood.SetActive(true);
            StartCoroutine(ResetBlood());
            float DecHealth = (60f - distanceFromPlayer) * 0.6f * randomHealthDamage[Random.Range(0,randomHealthDamage.Length)];
            if (HealthBar.transform.localScale.x > 0)
            {
                HealthBar.transform.localScale += new Vector3(-DecHealth, 0, 0);
            }
            else
            {
#if UNITY_ANDROID
                ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
#endif
                Parameters_Level1.GameInProgress = false;
                GameOverLayer.SetActive(true);
                Time.timeScale = 0;
                Player.GetComponent<MouseLooking>().enabled = false;
                HealthBar.transform.localScale = new Vector3(0, HealthBar.transform.localScale.y, HealthBar.transform.localScale.z);
            }
        }
    }

    IEnumerator ResetBlood()
    {
        yield return new WaitForSeconds(1f);
        Blood.SetActive(false);
    }

    void OnTriggerEnter(Collider obj)
    {
        if (!Partner || AmIAlert)
        {
            if (obj.gameObject == Position)
            {
                MovementAllowed = false;
                transform.LookAt(Player.transform);
                ArrivedAtPosition = true;
            }
        }
    }
}
