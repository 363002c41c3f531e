/*
 * Sends one game mode's twelve bet slots, on0 to on11, and its results to the server. SendBetValue
 * posts to "/ts/bet" and, on success, saves the slots under "FTon0" to "FTon11". Those are the
 * same PlayerPrefs keys that UpdateDB_FT writes for its first ten slots, so whichever runs last
 * wins. UpdateOnline posts "winnerTS", "gTS_id" and "b_a_ts" to "/upd_ts" without checking the
 * reply. UpdateUserInfo posts "points" and "winnerTS" to "/winn". Each request is a JSON POST with
 * a 5-second timeout and the PersistanceManagerScript authorization header.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;
using UnityEngine.Networking;

public class UpdateDB_TS : MonoBehaviour
{
    public string uname;
    public string win_amt;
    public string gameData;
    public string joker;
    public string points;
    public string winner;

    /// <summary>
    /// JSON body shared by the three requests, with one field per bet slot plus the round and user
    /// fields.
    /// </summary>
    [Serializable]
    public class UserHistory
    {
        public string uname;
        public string points;
        public string winner;
        public string game_id;
        public string joker;
        public string on0, on1, on2, on3, on4, on5, on6, on7, on8,
            on9, on10, on11;
    }


    /// <summary>
    /// Callers pass the user name and the twelve slot values. success gets the response text, or
    /// null when the request fails.
    /// </summary>
    public IEnumerator SendBetValue(string uname, string on0, string on1, string on2, string on3, string on4, string on5, string on6, string on7,
        string on8, string on9, string on10, string on11, Action<string> success)
    {
        UserHistory user = new UserHistory();

        user.uname = uname;
        user.on0 = on0;
        user.on1 = on1;
        user.on2 = on2;
        user.on3 = on3;
        user.on4 = on4;
        user.on5 = on5;
        user.on6 = on6;
        user.on7 = on7;
        user.on8 = on8;
        user.on9 = on9;
        user.on10 = on10;
        user.on11 = on11;


        string jsonData = JsonUtility.ToJson(user);

        Debug.Log(jsonData);

        UnityWebRequest www = new UnityWebRequest(ConfigLoader.URL + "/ts/bet");

        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(jsonData.ToCharArray()));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.SetRequestHeader("Content-Type", "application/json");
        www.useHttpContinue = false;
        www.timeout = 5;

        www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + ' ' + PersistanceManagerScript.headerToken);
        yield return www.SendWebRequest();

        // Unlike the other modes, an empty body is not treated as failure. A 2xx reply with no
        // text passes an empty string to success and still saves the bets.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            success?.Invoke(null);
        }
        else
        {
            Debug.Log(www.downloadHandler.text);
            PlayerPrefs.SetString("FTon0", on0);
            PlayerPrefs.SetString("FTon1", on1);
            PlayerPrefs.SetString("FTon2", on2);
            PlayerPrefs.SetString("FTon3", on3);
            PlayerPrefs.SetString("FTon4", on4);
            PlayerPrefs.SetString("FTon5", on5);
            PlayerPrefs.SetString("FTon6", on6);
            PlayerPrefs.SetString("FTon7", on7);
            PlayerPrefs.SetString("FTon8", on8);
            PlayerPrefs.SetString("FTon9", on9);
            PlayerPrefs.SetString("FTon10", on10);
            PlayerPrefs.SetString("FTon11", on11);
            success?.Invoke(www.downloadHandler.text);
        }
        www.Dispose();
    }
  
    /// <summary>
    /// Fire and forget: the response is not inspected and there is no callback.
    /// </summary>
    public IEnumerator UpdateOnline(string uname)
    {
        UserHistory user = new UserHistory();
        user.uname = uname;
        user.winner = PlayerPrefs.GetString("winnerTS");
        user.game_id = PlayerPrefs.GetString("gTS_id");
        user.joker = PlayerPrefs.GetString("b_a_ts");
        string jsonData = JsonUtility.ToJson(user);
        
        UnityWebRequest www = new UnityWebRequest(ConfigLoader.URL + "/upd_ts");
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(jsonData.ToCharArray()));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.useHttpContinue = false;
        www.timeout = 5;

        www.SetRequestHeader("Content-Type", "application/json");
        www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + ' ' + PersistanceManagerScript.headerToken);
        yield return www.SendWebRequest();
        www.Dispose();
    }



    /// <summary>
    /// The endpoint has no mode prefix ("/winn"). An empty successful reply reaches success as an
    /// empty string, not null.
    /// </summary>
    public IEnumerator UpdateUserInfo(string uname, Action<string> success)
    {

        UserHistory user = new UserHistory();
        user.uname = uname;
        user.points = PlayerPrefs.GetString("points");
        user.winner = PlayerPrefs.GetString("winnerTS");

        string jsonData = JsonUtility.ToJson(user);

        UnityWebRequest www = new UnityWebRequest(ConfigLoader.URL + "/winn");
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(jsonData.ToCharArray()));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.useHttpContinue = false;
        www.timeout = 5;

        www.SetRequestHeader("Content-Type", "application/json");
        www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + ' ' + PersistanceManagerScript.headerToken);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            success?.Invoke(null);
        }
        else
        {
            success?.Invoke(www.downloadHandler.text);
        }
        www.Dispose();
    }

}
