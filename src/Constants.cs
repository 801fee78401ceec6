/*
 * Holds game-wide static settings, PlayerPrefs key names and mutable per-run state such as flags,
 * scores and counters, which other scripts read and write directly without an instance. Static
 * initializers run once, when the type is first used, so Currency is loaded from PlayerPrefs at
 * that moment and does not follow later saves unless code assigns it. GetGuns turns fixed flags
 * and saved unlock keys into a per-level gun table. Nothing in this class resets the flags, so
 * code that starts a level has to reset those it relies on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Constants : MonoBehaviour
{
    public static string GAME_PACKAGE_NAME = "org.draviria.swatsnipercombat";

    //Variables related to shooting gun from different levels
    public static int bullet_count = 6;

    /// <summary>
    /// Unassigned, so it starts as In_Game, the first and therefore zero-valued member of
    /// Game_State.
    /// </summary>
    public static Game_State State;

    //How much speed you need to drag to drag the resistance
    public static float Sensitivity = 12f;

    //Time for each wave
    public static float TimeForWave =  90f;

    //Game score for each soldier killed
    public static float ENEMY_SOLDIER_SCORE = 100f;

    //Acheivements
    public static string PLAY_FIRST_TIME = "play_first_time";
    /// <summary>
    /// These are PlayerPrefs key names only; renaming one leaves values already saved under the old
    /// name unreadable by the new key.
    /// </summary>
    public static string PLAYER_PREF_LEVELS_UNLOCKED = "levels_unlocked";
    public static string PLAYER_PREF_GUNS_UNLOCKED = "guns_unlocked";
    public static string PLAYER_PREF_SUBLEVELS_UNLOCKED = "sub_levels_unlocked";
    /// <summary>
    /// Read once by the Currency field initializer; PlayerPrefs.GetInt returns 0 when the key has
    /// never been saved.
    /// </summary>
    public static string PLAYER_PREF_CURRENCY = "set_currency_value";
    public static string PLAYER_PREF_TRAINING = "level_training";
    public static string PLAYER_PREF_STARTPOSITION = "start_position";
    public static string PLAYER_PREF_STARTPOSITION1 = "start_position1";
    public static string PLAYER_PREF_FIRINGSTART = "start_firing";

    //Variables used when playing a mission
    public static string MISSION1WAVECOUNT = "mission1_wavecount";
    public static string MISSION2WAVECOUNT = "mission2_wavecount";
    public static string MISSION3WAVECOUNT = "mission3_wavecount";

    //Level 2 Guns
    public static string PLAYER_PREF_GUNS_LEVEL2_HK = "Level2_" + GUN_TYPE.HKGUN.ToString();

    //Level 3 Guns
    public static string PLAYER_PREF_GUNS_LEVEL3_M4A1 = "Level3_" + GUN_TYPE.M4A1.ToString();
    /// <summary>
    /// Gun keys are the level prefix plus the enum member name, for example "Level3_SNIPER", so
    /// renaming a GUN_TYPE member changes the key and loses saved unlocks.
    /// </summary>
    public static string PLAYER_PREF_GUNS_LEVEL3_SNIPER = "Level3_" + GUN_TYPE.SNIPER.ToString();


    //Options

    // Sound effects on/off
    public static string GAME_SOUNDS = "game_sound";
    // Game music on/off
    public static string GAME_MUSIC = "game_music";
    // High score
    public static string BEST_SCORE = "best_score";
    // Rating flag for Rate us popup
    public static string RATE = "rate";
   

    //Current selected Level
    public static int selectedLevel = 1;

    //Enemy Soldier Health
    public static float EnemyHealth = 25f;

    //Player health
    public static float playerTotalHealth = 250f;

    ////////Enemies Shoot Power/////////
    public static float SoldierHealth = 10f;

    /////////////Gun Reload Time mesaure in seconds/////////////
    public static float M4GunReload = 24f;
    public static float AK47GunReload = 15f;
    public static float SniperGunReload = 1f;
    public static float SniperGunFired = 8f;
    public static float M9GunReload = 12f;
    public static float HKGunReload = 18f;

    //Boolean variable is used to check whether game is over or not
    public static bool isGameOver = false;

    //Boolean variable is used to check whether Level is Completed or not
    public static bool IsLevelCompleted = false;

    //Boolean variable is used to check whether game is Paused or not
    public static bool isGamePaused = false;

    //Boolean variable is used to check whether game is played in slowMotion or not.
    public static bool isGameSlow = false;

    //Boolean variable is used to check whether game is in Zoom mode or not.
    public static bool isGameZoom = false;

    //Level Count Selected by the player
    public static int LevelCount = 0;

    //WaveMaxCount after which level is finished
    public static int WaveMaxCount = 5;

    //WaveCount when player wins a wave
    public static int WaveCount = 0;

    //In how many waves player have to reload its gun constant
    public static int GunCount = 1;

    //Currency earned so far by the player
    public static int Currency = PlayerPrefs.GetInt(Constants.PLAYER_PREF_CURRENCY);

    //Training Soldier Position, 1 is task position and 2 is enemy position
    public static int TrainingSoldier = 1;

    //Variable used to conatin the value of current wave played in a mission
    public static int Mission1WaveCount = 0;
    public static int Mission2WaveCount = 0;
    public static int Mission3WaveCount = 0;

    /////////Gun Prices in In App Currency////////
    public static int HKGunPrice = 2500;
    public static int M4A1GunPrice = 4000;
    public static int SniperGunPrice = 5000;

    //////////Level Completion Reward/////////////
    public static int LevelCompletedKills = 0;
    public static int LevelCompletedHeadShots = 0;
    public static int LevelCompletionAccuracy = 0;
    public static int LevelCompletionCurrency = 0;

    //////////Mission Completion Reward//////////
    public static int MissionCompletedKills = 0;
    public static int MissionCompletedHeadShots = 0;
    public static int MissionCompletionAccuracy = 0;
    public static int MissionCompletionCurrency = 0;


    /////////Gun Strengths/////////////////////
    public static float SoldierBulletHitPlayerHealthFactor = 1f;

    ////////////////////Each soldier has health 10 and 1 hit of player from different gun to kill///////////////////
    public static float PlayerBulletFactorSniperGun = 10f;

    ////////////////////Each soldier has health 10 and 5 hit of player from different gun to kill///////////////////
    public static float PlayerBulletFactorM4A1Gun = 2f;

    //////////////////Each soldier has health 10 and 4 hit of player from different gun to kill///////////////////
    public static float PlayerBulletFactorAK47Gun = 3f;

    //////////////////Each soldier has health 10 and 10 hit of player from different gun to kill///////////////////
    public static float PlayerBulletFactorM9 = 1f;

    //////////////////Each soldier has health 10 and 3 hit of player from different gun to kill///////////////////
    public static float PlayerBulletFactorHK = 4f;

    
    //Current Gun type of the game
	public static GUN_TYPE CurrentGunType = GUN_TYPE.M4A1;

    /// <summary>
    /// In_Game is 0, the default for State; keep it first if code depends on that default.
    /// </summary>
    public enum Game_State
    {
        In_Game,
        In_Pause,
        In_Briefing
    }

    /// <summary>
    /// Starts at 0 rather than playerTotalHealth, so it has to be set before being used as the
    /// player's health.
    /// </summary>
    public static float PlayerHealth = 0;
    

    /// <summary>
    /// Float like ENEMY_SOLDIER_SCORE, so per-kill scores add without a cast.
    /// </summary>
    public static float Score = 0;

    //Dictionary of list of Guns for each level and is flagged accordingly
    public static Dictionary<int, Dictionary<GUN_TYPE, int>> LevelGunsDictionary;

	/// <summary>
	/// Builds a new table on every call, mapping level numbers 1 to 3 to each gun's flag, where 1
	/// means available and 0 locked. The local variable hides the static field of the same name,
	/// which this method does not assign, so callers have to keep the returned value.
	/// </summary>
	public static Dictionary<int, Dictionary<GUN_TYPE, int>> GetGuns()
	{
        Dictionary<int, Dictionary<GUN_TYPE, int>> LevelGunsDictionary = new Dictionary<int, Dictionary<GUN_TYPE, int>>();

		// On level 1, AK47 and M9 are always available and the other guns are locked whatever has
		// been bought.
		Dictionary<GUN_TYPE,int> GunsForFirstLevel = new Dictionary<GUN_TYPE,int>();
		GunsForFirstLevel.Add (GUN_TYPE.AK47, 1);
        GunsForFirstLevel.Add(GUN_TYPE.M9GUN, 1);
        GunsForFirstLevel.Add(GUN_TYPE.HKGUN, 0);
        GunsForFirstLevel.Add(GUN_TYPE.M4A1, 0);
        GunsForFirstLevel.Add(GUN_TYPE.SNIPER, 0);

        Dictionary<GUN_TYPE, int> GunsForSecondLevel = new Dictionary<GUN_TYPE, int>();
        // HK on level 2 takes its saved purchase flag, 0 until something stores 1 under that key.
        GunsForSecondLevel.Add(GUN_TYPE.HKGUN, PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL2_HK));
        GunsForSecondLevel.Add(GUN_TYPE.M9GUN, 1);
        GunsForSecondLevel.Add(GUN_TYPE.AK47, 1);
        GunsForSecondLevel.Add(GUN_TYPE.M4A1, 0);
        GunsForSecondLevel.Add(GUN_TYPE.SNIPER, 0);

        Dictionary<GUN_TYPE, int> GunsForThirdLevel = new Dictionary<GUN_TYPE, int>();
        // Level 3 reads its own M4A1 and sniper keys.
        GunsForThirdLevel.Add(GUN_TYPE.M4A1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1));
        GunsForThirdLevel.Add(GUN_TYPE.SNIPER, PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER));
        // HK on level 3 reads the level 2 key, so one purchase counts for both: a stored 1 gives
        // HKGUN 1 in the level 2 and level 3 tables.
        GunsForThirdLevel.Add(GUN_TYPE.HKGUN, PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL2_HK));
        GunsForThirdLevel.Add(GUN_TYPE.M9GUN, 1);
        GunsForThirdLevel.Add(GUN_TYPE.AK47, 1);

		// Dictionary.Add throws on a key already present, so each level number, and each gun
		// within a level, must be added once.
		LevelGunsDictionary.Add (1, GunsForFirstLevel);
		LevelGunsDictionary.Add (2, GunsForSecondLevel);
		LevelGunsDictionary.Add (3, GunsForThirdLevel);

		return LevelGunsDictionary;
	}
   
}
