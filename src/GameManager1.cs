using UnityEngine;
using System.Collections.Generic;

public class GameManager1 : MonoBehaviour {

    public GameObject[] Enemies,Positions;
    public GameObject LevelCompleteLayer,PauseLayer,GameOverLayer,MissionBriefing,
                        ZoomView,CrossHair, Blood, FPSPlayer,TimerObject;

	// Use this for initialization
	void Start () 
    {
        Parameters_Level1.GameInProgress = false;
        Time.timeScale = 0;
        TimerObject.GetComponent<canvashandler>().Timing = 2;
        LevelCompleteLayer.SetActive(false);
        PauseLayer.SetActive(false);
        GameOverLayer.SetActive(false);
        MissionBriefing.SetActive(true);
        ZoomView.SetActive(false);
        CrossHair.SetActive(true);
        Blood.SetActive(false);
        TimerObject.SetActive(false);
        FPSPlayer.GetComponent<PlayerController_level1>().shotAllowed = false;
        FPSPlayer.GetComponent<MouseLooking>().enabled = false;

        Parameters_Level1.ShootBullet = false;
        Parameters_Level1.Target.EnemyNames = new List<string>();
        Parameters_Level1.Target.Enemies = new List<GameObject>();
        Parameters_Level1.Destroyed = new Dictionary<GameObject, bool>();
        Parameters_Level1.Player.MovementPosition = new List<GameObject>();
        Parameters_Level1.Player.AllowedPosition = new Dictionary<string, bool>();
        Parameters_Level1.Player.Moves = 0;
        Parameters_Level1.EnemiesRedAlert = false;
        Parameters_Level1.Player.MovementAllowed = false;
        //Initialization Completed
        for (int i = 0; i < Enemies.Length; i++)
        {
            Parameters_Level1.Target.EnemyNames.Add(Enemies[i].name);
            Parameters_Level1.Target.Enemies.Add(Enemies[i]);
            Parameters_Level1.Destroyed.Add(Enemies[i], false);
        }
        for (int i = 0; i < Positions.Length; i++)
        {
            Parameters_Level1.Player.MovementPosition.Add(Positions[i]);
            Parameters_Level1.Player.AllowedPosition.Add(Parameters_Level1.Player.MovementPosition[i].name, false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Parameters_Level1.GameInProgress && TimerObject.GetComponent<canvashandler>().Timing < 1)
        {
            Parameters_Level1.GameInProgress = false;
            PauseLayer.SetActive(false);
            GameOverLayer.SetActive(true);
            TimerObject.SetActive(false);
            Time.timeScale = 0;
            Parameters_Level1.Player.MovementAllowed = false;
            FPSPlayer.GetComponent<MouseLooking>().enabled = false;
            FPSPlayer.GetComponent<PlayerController_level1>().shotAllowed = false;
#if UNITY_ANDROID
            ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
#endif
        }
	}
}
