/*
 * Copies seven saved PlayerPrefs strings into public string fields at startup and shows each in
 * its matching Text, so the values appear both in the Inspector and in the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestingViewPrefs : MonoBehaviour {
    public Text uname;
    public Text status;
    public Text points;
    public Text winner;
    public Text lastFT;
    public Text lastTS;
    public Text lastR;

    public string uname1;
    public string status1;
    public string points1;
    public string winner1;
    public string lastFT1;
    public string lastTS1;
    public string lastR1;

    // Use this for initialization
    void Start () {
        // A key that was never saved yields an empty string, so its Text is cleared instead of
        // keeping its designed content.
        uname1 = PlayerPrefs.GetString("uname");
        status1 = PlayerPrefs.GetString("status");
        points1 = PlayerPrefs.GetString("points");
        winner1 = PlayerPrefs.GetString("winner");
        lastFT1 = PlayerPrefs.GetString("ltFT");
        lastTS1 = PlayerPrefs.GetString("ltTS");
        lastR1 = PlayerPrefs.GetString("ltR");

        uname.text = uname1;
        status.text = status1;
        points.text = points1;
        winner.text = winner1;
        lastFT.text = lastFT1;
        lastTS.text = lastTS1;
        lastR.text = lastR1;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
