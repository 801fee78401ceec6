/*
 * Static level 1 state shared by the bullet, enemy and manager scripts; GameManager1 creates the
 * collections in Start, so reading them earlier yields null.
 */
using UnityEngine;
using System.Collections.Generic;

public class Parameters_Level1: MonoBehaviour
{

    public static bool EnemiesRedAlert;
    /// <summary>
    /// Keyed by enemy GameObject; looking up an unregistered enemy makes the indexer throw.
    /// </summary>
    public static Dictionary<GameObject, bool> Destroyed;
    public static bool GameInProgress;
    public static Vector3 LastingEnemy;
    public static bool ShootBullet;

    public static class Player
    {
        public static int Moves;
        public static bool MovementAllowed;
        public static List<GameObject> MovementPosition;
        public static Dictionary<string, bool> AllowedPosition;
    }
    public static class Target
    {
        public static List<string> EnemyNames;
        public static List<GameObject> Enemies;
        public static GameObject LastEnemyStanding;
    }

}
