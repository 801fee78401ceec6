/*
 * Sends OnMouseDown to the object hit by a ray from the current mouse position, once for each
 * touch that has just begun.
 */
using UnityEngine;

public class TouchToMouse : MonoBehaviour 
{
	// Update is called once per frame
	void Update () {
		    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	     foreach (Touch fingerTouch in Input.touches) {
	         RaycastHit hit;
	         if (Physics.Raycast(ray, out hit)) {
	             if (fingerTouch.phase == TouchPhase.Began) {
	                 hit.transform.gameObject.SendMessage("OnMouseDown");
	             }
	         }
	     }
	}
}
