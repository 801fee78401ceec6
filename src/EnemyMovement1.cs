/*
 * Patrols an enemy between two waypoints: each frame it faces its current target and walks 2 units
 * per second; on entering an "enemymove" trigger it stops, idles four seconds, then heads to the
 * other waypoint. Once marked true in Parameters_Level1.Destroyed it only plays the death
 * animation.
 */
using UnityEngine;
using System.Collections;

public class EnemyMovement1 : MonoBehaviour {

    public GameObject Position1;
    public GameObject Position2;
    /// <summary>
    /// 1 targets Position1, 2 targets Position2, 0 means waiting in place.
    /// </summary>
    private int moveToPosition;

    // Use this for initialization
    void Start () 
    {
        moveToPosition = 1;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Parameters_Level1.Destroyed[gameObject])
        {
            animation.Play("Die_knocked_backward");
        }
        else
        {
            if (moveToPosition == 1)
            {
                move(Position1);
            }
            else if (moveToPosition == 2)
            {
                move(Position2);
            }
        }
	}

    void move(GameObject position)
    {
        transform.LookAt(position.transform);
        transform.Translate(Vector3.forward * Time.deltaTime * 2);
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag.Equals("enemymove"))
        {
            moveToPosition = 0;
            animation.Play("IDLE");
            StartCoroutine(ChangePosition(obj));
        }
    }

    IEnumerator ChangePosition(Collider obj)
    { 
        yield return new WaitForSeconds(4f);
        animation.Play("Walking");
        // Matching is by name; a trigger named like neither waypoint leaves the enemy stopped at
        // 0.
        if (obj.collider.name == Position1.name)
        {
            moveToPosition = 2;
        }
        else if (obj.collider.name == Position2.name)
        {
            moveToPosition = 1;
        }

    }
}
