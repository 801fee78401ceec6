/*
 * Moves one spawned vehicle in level 3. It starts at Positions[0] and drives at 20 units per
 * second toward positions[1]. There it reserves position2, or position4 if position2 is taken, and
 * drives on. On arriving it stops and spawns one enemy at position3 or position5, unless it has
 * already taken three hits. It registers itself in IsHit one second after Start.
 */
using UnityEngine;
using System.Collections;

public class VehicleMovement3 : MonoBehaviour
{
	int positionToMove;
	public GameObject Enemy;
	public int positionOccupied;
	public int HitCounter;
	IEnumerator InitializeVehicle ()
	{
		yield return new WaitForSeconds (1f);
		Parameters_Level3.Targets.IsHit.Add (gameObject, false);
	}
	void Start ()
	{
		HitCounter = 0;
		gameObject.name = "Vehicle" + Parameters_Level3.TotalVehiclesCreated;
		gameObject.tag = "barrel";
		positionToMove = 1;
		StartCoroutine(InitializeVehicle ());
	}
	
	
	void Update ()
	{
		if (positionToMove == 0) {move (Parameters_Level3.positions [0]);}
		else if(positionToMove == 1) {move (Parameters_Level3.positions[1]);}
		else if(positionToMove == 2) {move (Parameters_Level3.positions[2]);}
		else if(positionToMove == 4) {move (Parameters_Level3.positions[4]);}
	}
	void move (GameObject destination)
	{
		gameObject.transform.LookAt (destination.transform);
		transform.Translate (Vector3.forward * Time.deltaTime * 20f);
	}
	/// <summary>
	/// The slot number is kept in positionOccupied, so the player script can free it when the
	/// vehicle is destroyed.
	/// </summary>
	void OnTriggerEnter (Collider obj)
	{
		if(obj.name == "position1")
		{
			if(Parameters_Level3.PositionFree["position2"])
			{
				Parameters_Level3.PositionFree["position2"] = false;
				positionToMove = positionOccupied = 2;
			}
			else if(Parameters_Level3.PositionFree["position4"])
			{
				Parameters_Level3.PositionFree["position4"] = false;
				positionToMove = positionOccupied = 4;
			}
		}
		else if(obj.name == "position2")
		{
			positionToMove = -1;
			InstantiateEnemy(3);
		}
		else if(obj.name == "position4")
		{
			positionToMove = -1;
			InstantiateEnemy(5);
		}
	}
	void InstantiateEnemy(int pos)
	{
		if (HitCounter < 3) {
			Instantiate (Enemy, Parameters_Level3.positions [pos].transform.position, Quaternion.identity);
			Parameters_Level3.TotalEnemiesCreated++;
			Parameters_Level3.CurrentEnemies++;
		}
	}
}
