/*
 * Main menu. Start loads the ad network and shows an interstitial ad. Escape quits the app, and
 * each touch that begins is raycast from the HUD camera: the play button opens level select and
 * the rate button opens the store page.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
	public GameObject play;
	public GameObject musicOn;
	public GameObject musicOff;
	public GameObject soundOn;
	public GameObject soundOff;
	public GameObject rate;
	public Camera hudCamera;
	void Start ()
	{
		AdNetwork.loadAdNetwork ();
		AdMob.showInterstitial ();
	}
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
		for (int i = 0; i < Input.touchCount; i++) {
			Ray rayMenu = hudCamera.ScreenPointToRay (Input.GetTouch (i).position);
			RaycastHit hitMenu ;
			if (Input.GetTouch (i).phase == TouchPhase.Began && Physics.Raycast (rayMenu, out hitMenu, 100)) {
				if (hitMenu.collider.tag == "playBtn") {
					Application.LoadLevel ("LevelSelectionScene");
				} else if (hitMenu.collider.tag == "rateBtn") {
					Application.OpenURL ("market://details?id=com.draviria.swatsnipercombat");
				}
			}
		}
	}
}
