/*
 * Turns the player while enabled: a moving touch turns it left-right and up-down by its
 * deltaPosition, scaled by Constants.Sensitivity, the up-down angle held between minimumY and
 * maximumY.
 */
using UnityEngine;

public class MouseLooking : MonoBehaviour
{
	public float speed = 0.01f;
	public float minimumY = -60f;
	public float maximumY = 60f;

	// Update is called once per frame
	void Update ()
	{
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			if (touch.phase == TouchPhase.Moved) {
				Vector3 angles = transform.localEulerAngles;
				float rotationY = angles.x > 180f ? 360f - angles.x : -angles.x;
				rotationY = Mathf.Clamp (rotationY + touch.deltaPosition.y * Constants.Sensitivity * speed, minimumY, maximumY);
				float rotationX = angles.y + touch.deltaPosition.x * Constants.Sensitivity * speed;
				transform.localEulerAngles = new Vector3 (-rotationY, rotationX, 0f);
			}
		}
	}
}
