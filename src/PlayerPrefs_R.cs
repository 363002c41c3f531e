/*
 * Fetches the current R game record, its recent results and the user's balance, and stores them in
 * PlayerPrefs. Each coroutine sends a GET with the stored Authorization header and a five-second
 * timeout. It passes the raw body, or null on any failure or a blank body, to the callback. Unlike
 * FT and TS, the recent-results list comes from the same response as the game record, not from a
 * second endpoint.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;

public class PlayerPrefs_R : MonoBehaviour
{
    public myTimer mt;
    public float time = 1f;
    /// <summary>
    /// Update resets this to 1 while the truncated timer reads 54.
    /// </summary>
    public int count = 1;
    private string jsonRString;
    private string jsonRString1;
    public string username;
    public string points;
    public string winner;
    public string ltR;
    Coroutine c1;

    public void Start()
    {
        if(c1 != null){
            StopCoroutine(c1);
        }
    }
    public void Update()
    {
        // True on every frame while the timer is in the range 54 to just under 55.
        if ((int)mt.myCoolTimer == 54)
        {
            count = 1;
        }
    }

    //To fetch details from Player Preferences
    public IEnumerator getDetailsOnline(Action<string> success = null)
    {
        // The callback defaults to null, so callers may start this without one.
        using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/r/game")) {
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type+" "+PersistanceManagerScript.headerToken);
            www.timeout = 5;
            www.useHttpContinue = false;
            yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
            {
                Debug.Log(www.error);
                success?.Invoke(null);
            }
            else
            {
                //result Last Game result
                Debug.Log(www.downloadHandler.text);
                JSONObject json = (JSONObject)JSON.Parse(www.downloadHandler.text);
                // The game fields come from the first element of the root's first member, while
                // the result list below is read by name from "result".
                PlayerPrefs.SetString("gR_id", json[0][0]["game_id"].Value);
                PlayerPrefs.SetString("w_a_r", json[0][0]["wheel_angle"].Value);
                // The R response names this field ball_angle, where FT and TS read sphere_angle.
                PlayerPrefs.SetString("b_a_r", json[0][0]["ball_angle"].Value);
                PlayerPrefs.SetString("res_r", json[0][0]["game_result"].Value);
                // The win amount is stored only when the lookup is not null. Otherwise the
                // previous "new_winnerR" value stays in place.
                if (json[0][0]["win_amt"] != null) { PlayerPrefs.SetString("new_winnerR", json[0][0]["win_amt"].Value); }
                //output Last 10
                var lt = (JSONArray)json["result"][1]["last"];
                ltR = string.Empty;
                // Walks the array from last to first. For example, entries with results 4, 17 and
                // 0 at indices 0 to 2 give "0 17 4 ". An empty array leaves ltR empty.
                for (int x = lt.Count - 1; x >= 0; x--){
                    ltR += (string)lt[x]["game_result"] + " ";
                }
                // Trim removes the space left after the final entry.
                ltR = ltR.Trim();
                PlayerPrefs.SetString("ltR", ltR);
                success?.Invoke(www.downloadHandler.text);
            }

        }
    }

    //To fetch details from Player Preferences
    public IEnumerator GetUserBal(string username, Action<string> success)
    {
        // The balance endpoint uses the same header, timeout and failure rules as the game
        // request.
        var balUrl = ConfigLoader.URL + "/bal";
        using (UnityWebRequest www = UnityWebRequest.Get(balUrl))
        {
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type+" "+PersistanceManagerScript.headerToken);
            www.timeout = 5;
            www.useHttpContinue = false;
            yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
            {
                Debug.Log(www.error);
                success?.Invoke(null);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
                JSONObject json = (JSONObject)JSON.Parse(www.downloadHandler.text);
                // These three values are stored as strings exactly as the server sends them, and
                // callers convert them as needed.
                PlayerPrefs.SetString("points", json[0][0]["points"].Value);
                PlayerPrefs.SetString("tempBal", json[0][0]["tempBal"].Value);
                PlayerPrefs.SetString("winnerR", json[0][0]["winnerR"].Value);
                success?.Invoke(www.downloadHandler.text);
            }
        }
    }
}
