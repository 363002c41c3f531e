/*
 * Sends one game mode's data to the server as JSON POSTs: bets to "/ft/bet", a round update to
 * "/upd_ft" and the winning result to "/ft/winn". Each coroutine fills a fresh UserHistory,
 * serializes it with JsonUtility, and sends it with a 5-second timeout and the authorization
 * header from PersistanceManagerScript. Each then disposes the request. SendBetValue saves
 * confirmed bets to PlayerPrefs under "FTon0" to "FTon9". The other two methods read "winnerFT",
 * "gFT_id", "b_a_ft" and "points" from PlayerPrefs, so those keys must be written first or empty
 * strings are sent. Callers run these methods through StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Text;
using System;

public class UpdateDB_FT : MonoBehaviour
{
    public string uname;
    public string win_amt;
    public string gameData;
    public string joker;
    public string points;
    public string winner;
    public string UpdBal;

    /// <summary>
    /// Shared JSON body for all three requests. Each method fills only the fields its endpoint
    /// needs and leaves the rest unset.
    /// </summary>
    [Serializable]
    public class UserHistory
    {
        public string uname;
        public string points;
        public string winner;
        public string game_id;
        public string joker;
        public string on0, on1, on2, on3, on4, on5, on6, on7, on8, on9;
    }


    
    

    /// <summary>
    /// on0 to on9 are the ten bet values. success gets the response text. It gets null when the
    /// request fails, returns an HTTP error, or comes back with an empty or whitespace-only body.
    /// </summary>
    public IEnumerator SendBetValue(string uname, string on0, string on1, string on2, string on3, string on4, string on5, string on6, string on7, string on8, string on9, Action<string> success)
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

        string jsonData = JsonUtility.ToJson(user);

        Debug.Log(jsonData);

        UnityWebRequest www = new UnityWebRequest(ConfigLoader.URL + "/ft/bet");
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(jsonData.ToCharArray()));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.SetRequestHeader("Content-Type", "application/json");
        www.useHttpContinue = false;
        // After 5 seconds the request ends as a network error, which takes the null-callback
        // branch.
        www.timeout = 5;

        www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + ' ' + PersistanceManagerScript.headerToken);
        yield return www.SendWebRequest();
     
        if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
        {
            Debug.Log(www.error);
            success?.Invoke(null);
        }
        else
        {
            Debug.Log(www.downloadHandler.text);
            // Bets are saved locally only after the server accepted them, so a failed post leaves
            // the previous "FTon" values in place.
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
            success?.Invoke(www.downloadHandler.text);
        }
        www.Dispose();
    }

   
    /// <summary>
    /// No response is checked and nothing is reported back, so the caller cannot tell whether the
    /// update arrived.
    /// </summary>
    public IEnumerator UpdateOnline(string uname)
    {
        UserHistory user = new UserHistory();
        user.uname = uname;
        user.winner = PlayerPrefs.GetString("winnerFT");
        user.game_id = PlayerPrefs.GetString("gFT_id");
        user.joker = PlayerPrefs.GetString("b_a_ft");
        string jsonData = JsonUtility.ToJson(user);

        UnityWebRequest www = new UnityWebRequest(ConfigLoader.URL + "/upd_ft");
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
    /// Sends the locally stored "points" and "winnerFT" values. The callback behaves as in
    /// SendBetValue: null on failure or on a blank body.
    /// </summary>
    public IEnumerator UpdateUserInfo(string uname, Action<string> success)
    {

        UserHistory user = new UserHistory();
        user.uname = uname;
        user.points = PlayerPrefs.GetString("points");
        user.winner = PlayerPrefs.GetString("winnerFT");

        string jsonData = JsonUtility.ToJson(user);

        UnityWebRequest www = new UnityWebRequest(ConfigLoader.URL + "/ft/winn");
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(jsonData.ToCharArray()));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";

        www.useHttpContinue = false;
        www.timeout = 5;
        www.SetRequestHeader("Content-Type", "application/json");
        www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + ' ' + PersistanceManagerScript.headerToken);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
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
