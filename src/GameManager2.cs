/*
 * Builds a level's shared state in Parameters_Level2 at start and holds the game frozen behind the
 * briefing; later it spawns reinforcements and declares victory. Start rebuilds every table other
 * scripts read, so it has to run before they use them. Once the alert flag is raised, Update
 * spawns enemies at two points until eleven exist in total, then waits for the live count to reach
 * zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager2 : MonoBehaviour {
    public GameObject[] Enemies, Tents, Positions;
    public GameObject LevelCompleteLayer, PauseLayer, GameOverLayer,MissionBriefing, ZoomView,CrossHair,Blood,FPSPlayer, EnemyToInstantiate;
    bool displayedAd;
    void Start()
    {
        PlayerPrefs.SetInt("Level2", 1);
        // Time stays stopped until the player clears the briefing, which sets timeScale back to 1.
        Time.timeScale = 0;
		Parameters_Level2.GameInProgress = false;
        LevelCompleteLayer.SetActive(false);
        PauseLayer.SetActive(false);
        GameOverLayer.SetActive(false);
        MissionBriefing.SetActive(true);
        ZoomView.SetActive(false);
        CrossHair.SetActive(true);
        Blood.SetActive(false);
        
        FPSPlayer.GetComponent<PlayerController_Level2>().shotAllowed = false;
        FPSPlayer.GetComponent<MouseLooking>().enabled = false;
        

        // Static fields keep their values across scene loads, so each collection is replaced
        // rather than reused. Counters and flags are reset for the same reason.
        Parameters_Level2.Targets.Enemies = new List<string>();
        Parameters_Level2.Destroyed = new Dictionary<string, bool>();
        Parameters_Level2.Player.AllowedPosition = new Dictionary<string, bool>();
        Parameters_Level2.PositionFree = new Dictionary<string, bool>();


        Parameters_Level2.Player.MovementPosition = new List<GameObject>();
        Parameters_Level2.Targets.IsHit = new Dictionary<GameObject, bool>();
        Parameters_Level2.Player.Moves = 0;
        // Counting starts at 4 whatever the Enemies array length. Spawning stops once
        // TotalEnemiesCreated reaches 11, so at most 7 enemies are added.
        Parameters_Level2.TotalEnemiesCreated = Parameters_Level2.CurrentEnemies = 4;
        Parameters_Level2.Player.Hit = false;
        Parameters_Level2.EnemiesRedAlert = false;
        Parameters_Level2.Player.MovementAllowed = false;
        Parameters_Level2.Targets.Tents = Tents;

        // Only these two positions can be claimed by spawned enemies, which look them up by the
        // literal names position5 and position10.
        Parameters_Level2.PositionFree.Add(Positions[5].name, true);
        Parameters_Level2.PositionFree.Add(Positions[10].name, true);


        for (int i = 0; i < Enemies.Length; i++)
        {
            // Enemy names go into one list first, then tent names, and PlayerController_Level2
            // reads Targets.Enemies by this order. Dictionary.Add throws if two entries share a
            // name or object.
            Parameters_Level2.Targets.Enemies.Add(Enemies[i].name);
            Parameters_Level2.Targets.IsHit.Add(Enemies[i], false);
        }
		
        for (int i = 0; i < Tents.Length; i++)
        {
            Parameters_Level2.Targets.Enemies.Add(Tents[i].name);
            Parameters_Level2.Targets.IsHit.Add(Tents[i], false);
        }

        // MovementPosition keeps the Positions array order, so a position number used elsewhere is
        // an index into this array. Every position starts as not allowed.
        for(int i = 0;i<Positions.Length;i++)
        {
            Parameters_Level2.Player.MovementPosition.Add(Positions[i]);
            Parameters_Level2.Player.AllowedPosition.Add(Positions[i].name, false);

        }

        for (int i = 0 ; i < Parameters_Level2.Targets.Enemies.Count ; i++)
        {
            Parameters_Level2.Destroyed.Add(Parameters_Level2.Targets.Enemies[i], false);
        }

        for (int i = 0; i < Parameters_Level2.Targets.Tents.Length; i++)
        {
            Parameters_Level2.Destroyed[Parameters_Level2.Targets.Tents[i].name] = false;
        }
    }
    void Update()
    {
        if (Parameters_Level2.EnemiesRedAlert)
        {
            // Runs every frame while the alert is on, but InstantiateEnemies adds an enemy only
            // when fewer than two are alive.
            if(Parameters_Level2.TotalEnemiesCreated < 11)
            {
                InstantiateEnemies();
            }
            else if (Parameters_Level2.CurrentEnemies < 1)
            {
            	Parameters_Level2.GameInProgress = false;
                PlayerPrefs.SetInt("Level3", 1);
                FPSPlayer.GetComponent<MouseLooking>().enabled = false;
				FPSPlayer.GetComponent<PlayerController_Level2>().shotAllowed = false;
                // Update keeps reaching this point every frame after victory, so the flag makes
                // the victory coroutine start only once.
                if (!displayedAd)
                {
                    displayedAd = true;
                    StartCoroutine(InitiateVictory());
                }
            }
        }
    }
    IEnumerator InitiateVictory()
    {
        // The one-second wait runs in scaled time, before time is frozen for the level-complete
        // screen.
        yield return new WaitForSeconds(1);
        Time.timeScale = 0;
        LevelCompleteLayer.SetActive(true);
        HZInterstitialAd.show("menu");
    }
    void InstantiateEnemies()
    {
        if (Parameters_Level2.CurrentEnemies < 2)
        {
            // Integer Random.Range(0, 3) returns 0, 1 or 2, so two spawns in three use
            // Positions[6] and one in three uses Positions[7].
            if (Random.Range(0, 3) < 2)
            {
                Instantiate(EnemyToInstantiate, Positions[6].transform.position, Quaternion.identity);
                Parameters_Level2.TotalEnemiesCreated++;
                Parameters_Level2.CurrentEnemies++;
            }
            else
            {
                Instantiate(EnemyToInstantiate, Positions[7].transform.position, Quaternion.identity);
                Parameters_Level2.TotalEnemiesCreated++;
                Parameters_Level2.CurrentEnemies++;
            }

        }
    }
}
