/*
 * Sends one game mode's bets and results to the server. This mode has 38 bet slots, on00 and on0
 * to on36. SendBetValue posts to "/r/bet" and, after success, saves each slot to PlayerPrefs under
 * its own name ("on00", "on0" … "on36"). UpdateUserInfo posts the stored "points" and "winnerR"
 * values to "/r/winn". Both coroutines use a 5-second timeout, the authorization header from
 * PersistanceManagerScript, and a callback that gets the response text or null. UpdateOnline is a
 * plain method. It posts "winnerR" and "gR_id" through the older WWW class and never waits for a
 * reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;
using UnityEngine.Networking;

/// <summary>
/// UpdateUserInfo reads the uname field here instead of taking a parameter. It must be set, in the
/// Inspector or by other code, before that call, or the body carries no user name.
/// </summary>
public class UpdateDB_R : MonoBehaviour
{
    public string uname;
    public string win_amt;
    public string gameData;
    public string joker;
    public string points;
    public string winner;

    /// <summary>
    /// JSON body shared by the three requests. It has no joker field, unlike the other game modes'
    /// versions.
    /// </summary>
    [Serializable]
    public class UserHistory
    {
        public string uname;
        public string points;
        public string winner;
        public string game_id;

        public string on00, on0, on1, on2, on3, on4, on5, on6, on7, on8,
            on9, on10, on11, on12, on13, on14, on15, on16, on17,
            on18, on19, on20, on21, on22, on23, on24, on25, on26,
            on27, on28, on29, on30, on31, on32, on33, on34, on35, on36;
    }

    /// <summary>
    /// The 38 arguments map one-to-one onto the same-named UserHistory fields. success is optional.
    /// When it is omitted, the outcome is only logged.
    /// </summary>
    public IEnumerator SendBetValue(string on00, string on0, string on1, string on2, string on3, string on4, string on5, string on6, string on7,
        string on8, string on9, string on10, string on11, string on12, string on13, string on14, string on15, string on16, string on17,
        string on18, string on19, string on20, string on21, string on22, string on23, string on24, string on25, string on26, string on27,
        string on28, string on29, string on30, string on31, string on32, string on33, string on34, string on35, string on36, Action<string> success=null)
    {
        UserHistory user = new UserHistory();

        user.on00 = on00;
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
        user.on12 = on12;
        user.on13 = on13;
        user.on14 = on14;
        user.on15 = on15;
        user.on16 = on16;
        user.on17 = on17;
        user.on18 = on18;
        user.on19 = on19;

        user.on20 = on20;
        user.on21 = on21;
        user.on22 = on22;
        user.on23 = on23;
        user.on24 = on24;
        user.on25 = on25;
        user.on26 = on26;
        user.on27 = on27;
        user.on28 = on28;
        user.on29 = on29;

        user.on30 = on30;
        user.on31 = on31;
        user.on32 = on32;
        user.on33 = on33;
        user.on34 = on34;
        user.on35 = on35;
        user.on36 = on36;

        // JsonUtility writes the fields in declaration order, so on00 comes before on0 in the
        // body.
        string jsonData = JsonUtility.ToJson(user);

        Debug.Log(jsonData);

        UnityWebRequest www = new UnityWebRequest(ConfigLoader.URL + "/r/bet");
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(jsonData.ToCharArray()));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.SetRequestHeader("Content-Type", "application/json");
        www.useHttpContinue = false;
        www.timeout = 5;

        www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + ' ' + PersistanceManagerScript.headerToken);
        yield return www.SendWebRequest();
       
        // A blank body counts as failure here, just like a network or HTTP error. In every such
        // case the callback gets null and nothing is saved.
        if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
        {
            Debug.Log(www.error);
            success?.Invoke(null);
        }
        else
        {
            Debug.Log(www.downloadHandler.text);
            // These keys have no prefix, unlike the "FT"-prefixed keys of the other modes.
            // Anything reading this mode's saved bets must use the bare slot names.
            PlayerPrefs.SetString("on00", on00);
            PlayerPrefs.SetString("on0", on0);
            PlayerPrefs.SetString("on1", on1);
            PlayerPrefs.SetString("on2", on2);
            PlayerPrefs.SetString("on3", on3);
            PlayerPrefs.SetString("on4", on4);
            PlayerPrefs.SetString("on5", on5);
            PlayerPrefs.SetString("on6", on6);
            PlayerPrefs.SetString("on7", on7);
            PlayerPrefs.SetString("on8", on8);
            PlayerPrefs.SetString("on9", on9);
            PlayerPrefs.SetString("on10", on10);
            PlayerPrefs.SetString("on11", on11);
            PlayerPrefs.SetString("on12", on12);
            PlayerPrefs.SetString("on13", on13);
            PlayerPrefs.SetString("on14", on14);
            PlayerPrefs.SetString("on15", on15);
            PlayerPrefs.SetString("on16", on16);
            PlayerPrefs.SetString("on17", on17);
            PlayerPrefs.SetString("on18", on18);
            PlayerPrefs.SetString("on19", on19);
            PlayerPrefs.SetString("on20", on20);
            PlayerPrefs.SetString("on21", on21);
            PlayerPrefs.SetString("on22", on22);
            PlayerPrefs.SetString("on23", on23);
            PlayerPrefs.SetString("on24", on24);
            PlayerPrefs.SetString("on25", on25);
            PlayerPrefs.SetString("on26", on26);
            PlayerPrefs.SetString("on27", on27);
            PlayerPrefs.SetString("on28", on28);
            PlayerPrefs.SetString("on29", on29);
            PlayerPrefs.SetString("on30", on30);
            PlayerPrefs.SetString("on31", on31);
            PlayerPrefs.SetString("on32", on32);
            PlayerPrefs.SetString("on33", on33);
            PlayerPrefs.SetString("on34", on34);
            PlayerPrefs.SetString("on35", on35);
            PlayerPrefs.SetString("on36", on36);
            success?.Invoke(www.downloadHandler.text);
        }
        www.Dispose();
    }
    
    /// <summary>
    /// Not a coroutine. Constructing a WWW with post data starts the request immediately, and the
    /// returned object is never read.
    /// </summary>
    public void UpdateOnline(string uname)
    {
        UserHistory user = new UserHistory();
        user.uname = uname;
        user.winner = PlayerPrefs.GetString("winnerR");
        user.game_id = PlayerPrefs.GetString("gR_id");
        string jsonData = JsonUtility.ToJson(user);
        // Only a Content-Type header is sent here. Unlike the other calls, no authorization header
        // is added.
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        var data = Encoding.UTF8.GetBytes(jsonData.ToCharArray());

        // This URL is built by plain concatenation with the user name.
        WWW www = new WWW(ConfigLoader.URL +"/restTesting/public/index.php/api/users/" + uname + "/upd_r", data, headers);
    }

    /// <summary>
    /// Uses the instance uname field, as noted on the class. success defaults to null, so callers
    /// may ignore the reply.
    /// </summary>
    public IEnumerator UpdateUserInfo( Action<string> success=null)
    {

        UserHistory user = new UserHistory();
        user.uname = uname;
        user.points = PlayerPrefs.GetString("points");
        user.winner = PlayerPrefs.GetString("winnerR");

        string jsonData = JsonUtility.ToJson(user);

        UnityWebRequest www = new UnityWebRequest(ConfigLoader.URL + "/r/winn");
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
            Debug.Log(www.downloadHandler.text);
            success?.Invoke(www.downloadHandler.text);
        }
        www.Dispose();
    }
}
