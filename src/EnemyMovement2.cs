/*
 * Patrols between two waypoint objects at 2 units per second and idles 4 seconds at each before
 * heading to the other. Once the level's hit table marks this enemy, it plays the death animation
 * instead of moving.
 */
using UnityEngine;
using System.Collections;

public class EnemyMovement2 : MonoBehaviour {

	public GameObject Position1;
	public GameObject Position2;

	/// <summary>
	/// 1 and 2 select the waypoint to walk to; 0 is set on arrival and halts movement during the
	/// pause.
	/// </summary>
	private int moveToPosition;
	// Use this for initialization
	void Start () {
		moveToPosition = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(Parameters_Level2.Targets.IsHit[gameObject]){
			animation.Play ("Die_knocked_backward");
		}else{
			if(moveToPosition == 1){
				move(Position1);
			}else if(moveToPosition == 2){
				move(Position2);
			}
		}
	}
	void move(GameObject position){
		transform.LookAt (position.transform);
		transform.Translate(Vector3.forward * Time.deltaTime * 2);
	}
	void OnTriggerEnter(Collider obj ){
		if(obj.name != Position1.name && obj.name != Position2.name){
			return;
		}
		moveToPosition = 0;
		animation.Play ("IDLE");
		StartCoroutine(ChangePosition(obj));
	}
	private IEnumerator ChangePosition(Collider obj){
		yield return new WaitForSeconds(4f);
		animation.Play ("Walking");
		if(obj.collider.name == Position1.name){
			moveToPosition = 2;
		}else if(obj.collider.name == Position2.name){
			moveToPosition = 1;
		}
	}
}
