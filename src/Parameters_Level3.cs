/*
 * Static state shared by the level 3 scripts. GameManager3.Start resets all of it, and the enemy,
 * vehicle and player scripts read and change it.
 */
using System.Collections.Generic;
using UnityEngine;


public class Parameters_Level3 : MonoBehaviour
{
	public static List<GameObject> positions;
	public static Dictionary<string,bool> PositionFree;
	public static Dictionary<string, bool> Destroyed;
	public static int TotalVehiclesCreated;
	public static int CurrentVehicles;
	public static int TotalEnemiesCreated;
	public static int CurrentEnemies;
	public static bool GameInProgress;
	public static bool ShootBullet;
	public static Vector3 LastingEnemy;
	public class Targets 
	{
		public static List<string> Vehicles;
		/// <summary>
		/// Keyed by enemy and vehicle objects, and set to true once they are shot or destroyed.
		/// </summary>
		public static Dictionary<GameObject, bool> IsHit;
		public static GameObject LastEnemyStanding;
	}
}
