/*
 * Holds static state shared by a level's scripts: enemy counts, target and position tables, player
 * progress, and the target of the last-enemy bullet. None of it is per instance. Statics survive
 * scene loads, so GameManager2 resets all of it at start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Parameters_Level2 : MonoBehaviour {

	public static int CurrentEnemies, TotalEnemiesCreated;
	public static bool GameInProgress;
	public class Targets
    {
        static public List<string> Enemies = null;
        static public GameObject[] Tents;
        static public Dictionary<GameObject, bool> IsHit;
        static public GameObject LastEnemyStanding;
    }
    public class Player
    {
        static public Dictionary<string, bool> AllowedPosition;
        static public List<GameObject> MovementPosition;
        static public bool MovementAllowed, Hit;
        static public int Moves;
    }
    public static bool EnemiesRedAlert;
    public static Dictionary<string, bool> Destroyed;
    public static Dictionary<string, bool> PositionFree;
    public static bool ShootBullet;
    public static Vector3 LastingEnemy;
}
