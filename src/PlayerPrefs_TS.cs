/*
 * Fetches the current TS game record and the last five TS results and caches them in PlayerPrefs,
 * like the FT class but with a shorter result list. Start launches both requests itself without
 * callbacks, so the cache fills as soon as the scene starts. Each coroutine sends a GET with the
 * stored Authorization header and a five-second timeout. It stores parsed fields on success, and
 * passes null to any callback on an error or a blank body.
 */
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;
using System;
using System.Collections;

public class PlayerPrefs_TS : MonoBehaviour
{
    public myTimer mt;
    public float time = 1f;
    public int count = 1;
    private string jsonTString;
    private string jsonTString1;
    public string username;
    public string points;
    public string winner;
    public string ltTS;

    public void Start()
    {
        //User(From login)
        username = PersistanceManagerScript.Instance.user_session;
        // The two requests run at the same time and neither waits for the other, so either may
        // finish first. The token must already be stored through setKey.
        StartCoroutine(getDetailsOnline(username, null));
        StartCoroutine(getLast(username, null));
    }
    public void Update()
    {
        // The truncated timer matches for every frame from 54.0 to just under 55, so count is
        // reset to 1 repeatedly during that second.
        if ((int)mt.myCoolTimer == 54)
        {
            count = 1;
        }
    }

    //To fetch details from Player Preferences
    public IEnumerator getDetailsOnline(string username, Action<string> success)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/ts/game"))
        {
            // The timer values logged before and after the request show how long the server took.
            Debug.Log("Getting details of game:" + mt.myCoolTimer.ToString());
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type+" "+ PersistanceManagerScript.headerToken);
            www.timeout = 5;
            www.useHttpContinue = false;
            yield return www.SendWebRequest();
            Debug.Log("Getting details received:"+mt.myCoolTimer.ToString() + www.downloadHandler.text);
            // Network and HTTP errors and a blank body take this branch.
            if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
            {
                Debug.Log(www.error);
                success?.Invoke(null);
                    
            }
            else
            {
                //result Last Game result
                JSONObject json = (JSONObject)JSON.Parse(www.downloadHandler.text);
                // The keys carry a ts suffix so they do not overwrite the FT and R entries.
                PlayerPrefs.SetString("gTS_id", json[0][0]["game_id"].Value);
                PlayerPrefs.SetString("w_a_ts", json[0][0]["wheel_angle"].Value);
                PlayerPrefs.SetString("b_a_ts", json[0][0]["sphere_angle"].Value);
                PlayerPrefs.SetString("res_ts", json[0][0]["game_result"].Value);
                // This is a positional check for a fifth child, but the stored value is read by
                // the "win_amt" name.
                if (json[0][0][4] != null) { PlayerPrefs.SetString("new_winnerTS", json[0][0]["win_amt"].Value); }
                success?.Invoke(www.downloadHandler.text);
            }

        }
    }

    //To fetch details from Player Preferences
    public IEnumerator getLast(string username, Action<string> success)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/ts/lt"))
        {
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type+" "+ PersistanceManagerScript.headerToken);
            www.timeout = 5;
            www.useHttpContinue = false;
            Debug.Log("Getting last 10 of game:" + mt.myCoolTimer.ToString());
            yield return www.SendWebRequest();
            Debug.Log("last 10 of game received:"+mt.myCoolTimer.ToString() + www.downloadHandler.text);
            if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
            {
                Debug.Log(www.error);
                success?.Invoke(null);
                
            }
            //To fetch details from Player Preferences
            else
            {
                // The same "jsonString1" key is written by PlayerPrefs_FT, so the stored copy
                // belongs to whichever request finished last.
                PlayerPrefs.SetString("jsonString1", www.downloadHandler.text);
                // The string below joins the first values of entries 4 down to 0. For example,
                // values 3, 8, 1, 0 and 5 at indices 0 to 4 give "5 0 1 8 3". At least five
                // entries are required.
                JSONObject json1 = (JSONObject)JSON.Parse(PlayerPrefs.GetString("jsonString1"));
                //output Last 10
                ltTS = json1[0][4][0].Value + " " + json1[0][3][0].Value + " " + json1[0][2][0].Value + " " + json1[0][1][0].Value + " " + json1[0][0][0].Value;
                // Cached under its own key so display code can read it without parsing the
                // response.
                PlayerPrefs.SetString("ltTS", ltTS);
                success?.Invoke(www.downloadHandler.text);
            }

        }
    }
}
