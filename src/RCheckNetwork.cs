/*
 * Shows popupPanel while the device reports no internet reachability, and when connectivity
 * returns it resynchronises the game before hiding the panel. Start caches the scene's timer, game
 * control, prefs and history objects, then holds Update off for three seconds. The reload flag
 * lets only one synchronizeGame run at a time, and every failed step sets it back to 1 so the next
 * frame retries.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;


public class RCheckNetwork : MonoBehaviour {
	public GameObject popupPanel;
	private bool isConnected;

	private myTimer timer;
	private RGameControl rGameControl;
	private PlayerPrefs_R rPlayerPref;
	private RLast10Data last10Data;
	private bool newScoreCoroutineRunning;
	private int reload=1;
	private bool startupDelayOver;
	public InputField scoreD;
    IEnumerator Start() {
        timer = FindObjectOfType (typeof(myTimer)) as myTimer;
        rGameControl = FindObjectOfType (typeof(RGameControl)) as RGameControl;
        rPlayerPref = FindObjectOfType (typeof(PlayerPrefs_R)) as PlayerPrefs_R;
        last10Data = FindObjectOfType (typeof(RLast10Data)) as RLast10Data;
        yield return new WaitForSeconds (3);
        startupDelayOver = true;
	}

	/// <summary>
	/// Ignores the call while a resync is running (reload 0 with the popup shown); otherwise it
	/// shows the popup and arms a retry.
	/// </summary>
	public void setOffline(){
		if (reload == 0 && popupPanel.activeSelf) {
			return;
		}
		reload = 1;
		popupPanel.SetActive (true);
	}
	
	void Update () {
		if (startupDelayOver) {
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				isConnected = false;
			} else {
				isConnected = true;
			}
			if (!isConnected && !popupPanel.activeSelf) { 
				popupPanel.SetActive (true);
				reload = 1;
			}
			else if(isConnected && popupPanel.activeSelf && reload==1) {
				StartCoroutine (synchronizeGame ());
				reload = 0;
			}
		}
	}
	public IEnumerator synchronizeGame(){
		// Waits in half-second steps until myCoolTimer is between 10 and 54 inclusive before
		// fetching anything.
		while (timer.myCoolTimer < 10 || timer.myCoolTimer > 54) {
			yield return new WaitForSeconds (0.5f);
		}
		string username = PersistanceManagerScript.Instance.user_session;
		StartCoroutine(rPlayerPref.getDetailsOnline((temp) =>{
			if(temp != null){
				last10Data.Start ();
				rGameControl.Wheel_Ball (float.Parse(PlayerPrefs.GetString ("b_a_r")), float.Parse(PlayerPrefs.GetString ("w_a_r")));
				StartCoroutine (rPlayerPref.GetUserBal (username, (res) => {
					if (res != null) {
						rGameControl.Load ();
						rGameControl.OnlyClearBet ();
						popupPanel.SetActive (false);
						reload = 1;
					} else {
						reload = 1;
					}
				}));
			}else{
				reload=1;
			}
		}));
	}
}
