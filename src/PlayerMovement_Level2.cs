/*
 * Movement state lives in the shared Parameters_Level2.Player: a delayed coroutine enables it,
 * Update walks toward the waypoint at index Moves while its name is unlocked, and trigger contact
 * increments Moves.
 */
using UnityEngine;
using System.Collections;

public class PlayerMovement_Level2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(Initialize());
	}

    /*  Wait for the camera to be stabilized and allow player movement */
    IEnumerator Initialize()
    {

        yield return new WaitForSeconds(0.5f);
        Parameters_Level2.Player.MovementAllowed = true;
        // Only the first waypoint is unlocked here, so later waypoints must be unlocked elsewhere
        // before Update moves toward them.
        Parameters_Level2.Player.AllowedPosition["position0"] = true;

    }

	// Update is called once per frame
	void Update () {
        /*  checks each frame if the player is able to move to the next position  */

        if (Parameters_Level2.Player.MovementAllowed == true && Parameters_Level2.Player.AllowedPosition[Parameters_Level2.Player.MovementPosition[Parameters_Level2.Player.Moves].name] == true)
        {
            move(Parameters_Level2.Player.MovementPosition[Parameters_Level2.Player.Moves]);
        }
	}

    /*  makes the player puppet move to a certain position  */

    void move(GameObject position)
    {
        
        gameObject.transform.LookAt(position.transform);
        // Translate uses local space, so after LookAt forward points at the waypoint, giving 10
        // units per second whatever the frame rate.
        transform.Translate(Vector3.forward * Time.deltaTime * 10);
    }

    /*  Collider activation by the puppet  */

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "playermovement")
        {
            // Only the collider component is destroyed, so this trigger cannot increment Moves a
            // second time.
            Destroy(obj);
            Parameters_Level2.Player.Moves++;
        }
    }
}
