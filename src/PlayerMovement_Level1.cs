/*
 * Walks the player toward the current waypoint each frame while movement is enabled and that
 * waypoint is allowed. Entering a waypoint trigger advances the index. Victory starts either when
 * no enemy remains or when position19 is reached, and both paths end in InitiateVictory.
 * displayedAd limits victory to a single start, whichever path comes first.
 */
using UnityEngine;
using System.Collections;

public class PlayerMovement_Level1 : MonoBehaviour {
    public GameObject LevelCompleteLayer;
    public GameObject TimerObject;

    private bool displayedAd;
    private int EnemyCounter;

    void Start() {
        StartCoroutine(Initialize());
    }

    IEnumerator Initialize() {
        // Movement and the first two waypoints open only after half a second.
        yield return new WaitForSeconds(0.5f);
        Parameters_Level1.Player.MovementAllowed = true;
        Parameters_Level1.Player.AllowedPosition["position0"] = true;
        Parameters_Level1.Player.AllowedPosition["position1"] = true;
    }

    void Update() {
        // Stepping stops after 20 moves, and each waypoint's name must be marked true in
        // AllowedPosition before the player heads to it.
        if(Parameters_Level1.Player.MovementAllowed && Parameters_Level1.Player.Moves < 20 && Parameters_Level1.Player.AllowedPosition[Parameters_Level1.Player.MovementPosition[Parameters_Level1.Player.Moves].name]) {
            move(Parameters_Level1.Player.MovementPosition[Parameters_Level1.Player.Moves]);
        }

        CheckIfLastEnemy();
		if(EnemyCounter < 1 && !displayedAd) {
			displayedAd = true;
			StartCoroutine(InitiateVictory(0));
		}
    }

    void CheckIfLastEnemy() {
    	// The count is rebuilt every frame. Destroyed enemies compare as false in Unity, so they
    	// are not counted.
    	EnemyCounter = 0;
    	foreach (GameObject Enemy in Parameters_Level1.Target.Enemies) {
    		if (Enemy) {
    			EnemyCounter++;
    		}	
    	}
	}

	IEnumerator InitiateVictory(float time) {
		yield return new WaitForSeconds(time);
		LevelCompleteLayer.SetActive(true);
		HZInterstitialAd.show("menu");
	}

    void move(GameObject position) {
        transform.LookAt(position.transform);
        // Forward speed is 10 units per second, scaled by frame time.
        transform.Translate(Vector3.forward * Time.deltaTime * 10f);
    }

    void OnTriggerEnter(Collider obj) {
        if(obj.tag == "playermovement"){
            Parameters_Level1.Player.Moves += 1;
        }
        if(obj.name == "position19"){
        	Parameters_Level1.GameInProgress = false;

        	// Saves the next level's unlock, then turns off aiming, the timer and shooting before
        	// victory starts 1.5 seconds later.
        	PlayerPrefs.SetInt ("Level2", 1);
			GetComponent<MouseLooking>().enabled = false;
			TimerObject.SetActive(false);
			GetComponent<PlayerController_level1>().shotAllowed = false;			
			if(!displayedAd) {
				displayedAd = true;
				StartCoroutine(InitiateVictory(1.5f));
			}
        }            
    }
}
