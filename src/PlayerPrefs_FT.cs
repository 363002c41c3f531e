/*
 * Fetches the current FT game record and the recent FT results from the server and caches them in
 * PlayerPrefs for other code to read. Both coroutines send a GET with the Authorization header
 * built from PersistanceManagerScript's static token fields. The callback receives the raw body on
 * success, or null on a network error, an HTTP error, a timeout or a blank body. Callers must run
 * them with StartCoroutine. Update resets count once per frame while the timer sits at 54.
 */
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;
using System;
using System.Collections;

public class PlayerPrefs_FT : MonoBehaviour
{
    /// <summary>
    /// Read every frame in Update and in the log lines, so it must be assigned.
    /// </summary>
    public myTimer mt;
    /// <summary>
    /// Reset value here is 0, while the R and TS classes reset theirs to 1.
    /// </summary>
    public int count = 0;
    public float time = 1f;

    private string jsonString;
    private string jsonString1;
    public string username;
    public string points;
    public string winner;
    public string ltFT;
    public FTGameControl ft;

    Coroutine c1;
    Coroutine c2;

    /// <summary>
    /// Start reads PersistanceManagerScript.Instance, so that object's Awake must already have run,
    /// or this line throws.
    /// </summary>
    public void Start()
    {
        //User(From login)
        username = PersistanceManagerScript.Instance.user_session;
        if (c1 != null || c2 != null)
        {
            StopCoroutine(c1);
            StopCoroutine(c2);
        }
    }

    public void Update()
    {
        // The cast truncates, so the test holds on every frame while the timer is anywhere from
        // 54.0 up to just under 55.
        if ((int)mt.myCoolTimer == 54)
        {
            count = 0;
        }
    }

    //To fetch details from Player Preferences
    public IEnumerator getDetailsOnline(string username, Action<string> success)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/ft/game")){
            Debug.Log("Getting details of game:" + mt.myCoolTimer.ToString());
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type+" "+ PersistanceManagerScript.headerToken);
            // After five seconds the request is aborted and handled as a network error, so the
            // callback gets null.
            www.timeout = 5;
            // Turns off the Expect: 100-continue handshake.
            www.useHttpContinue = false;
            yield return www.SendWebRequest();
            Debug.Log("Getting details received:" + mt.myCoolTimer.ToString() + www.downloadHandler.text);
            // A successful status with an empty or whitespace body is also treated as failure, so
            // callers only need to test for null.
            if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
            {
                Debug.Log(www.error);
                success?.Invoke(null);
                    
            }
            else
            {
                //result Last Game result
                JSONObject json = (JSONObject)JSON.Parse(www.downloadHandler.text);
                // json[0][0] is the first element of the root's first member, and the game fields
                // are read from it by name.
                PlayerPrefs.SetString("gFT_id", json[0][0]["game_id"].Value);
                PlayerPrefs.SetString("w_a_ft", json[0][0]["wheel_angle"].Value);
                PlayerPrefs.SetString("b_a_ft", json[0][0]["sphere_angle"].Value);
                PlayerPrefs.SetString("res_ft", json[0][0]["game_result"].Value);
                // The check looks for a fifth child by position, but the value stored is read by
                // the "win_amt" key.
                if (json[0][0][4] != null) { PlayerPrefs.SetString("new_winnerFT", json[0][0]["win_amt"].Value); }
                success?.Invoke(www.downloadHandler.text);
            }

        }
    }

    //To fetch details from Player Preferences
    public IEnumerator getLast(string username, Action<string> success)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/ft/lt"))
        {
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type+" "+ PersistanceManagerScript.headerToken);
            www.timeout = 5;
            www.useHttpContinue = false;
            Debug.Log("Getting last 10 of game:" + mt.myCoolTimer.ToString());
            yield return www.SendWebRequest();
            Debug.Log("last 10 of game received:" + mt.myCoolTimer.ToString() + www.downloadHandler.text);
            if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
            {
                Debug.Log(www.error);
                success?.Invoke(null);
                
            }
            //To fetch details from Player Preferences
            else
            {
                // The body is stored under "jsonString1" and then read back for parsing.
                // PlayerPrefs_TS writes the same key, so whichever request finishes last owns it.
                PlayerPrefs.SetString("jsonString1", www.downloadHandler.text);
                // The string below takes the first value of entries 9 down to 0 and joins them
                // with single spaces, so entry 9 comes first. It needs at least ten entries under
                // the root's first member.
                JSONObject json1 = (JSONObject)JSON.Parse(PlayerPrefs.GetString("jsonString1"));
                //output Last 10
                ltFT = json1[0][9][0].Value + " " + json1[0][8][0].Value + " " + json1[0][7][0].Value + " " + json1[0][6][0].Value + " " + json1[0][5][0].Value + " " + json1[0][4][0].Value + " " + json1[0][3][0].Value + " " + json1[0][2][0].Value + " " + json1[0][1][0].Value + " " + json1[0][0][0].Value;
                // Cached so other code can show the recent results without parsing the response
                // again.
                PlayerPrefs.SetString("ltFT", ltFT);
                success?.Invoke(www.downloadHandler.text);
            }

        }
    }

}
