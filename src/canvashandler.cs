/*
 * Level 1's clock on TimerObject. RestartTimer starts it at Timing minutes; it runs down in game
 * time, and Timing holds the minutes begun but not run out, so it falls below 1 at 0:00.
 */
using UnityEngine;
using UnityEngine.UI;

public class canvashandler : MonoBehaviour
{
	public int Timing;
	public bool RestartTimer;

	private float timeLeft;

	// Update is called once per frame
	void Update ()
	{
		if (RestartTimer) {
			timeLeft = Timing * 60f;
			RestartTimer = false;
		}
		timeLeft = Mathf.Max (0f, timeLeft - Time.deltaTime);
		Timing = Mathf.CeilToInt (timeLeft / 60f);
		int seconds = Mathf.CeilToInt (timeLeft);
		GetComponent<Text> ().text = (seconds / 60) + ":" + (seconds % 60).ToString ("00");
	}
}
