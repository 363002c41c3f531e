using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The New Titli requests. Each takes a success callback, given the response text, and an error
/// callback, given www.error on a network or HTTP error. Kept across scenes like
/// PersistanceManagerScript.
/// </summary>
public class TitliDBManager : MonoBehaviour
{
    public static TitliDBManager Instance { get; set; }

    public void Awake()
    {
        // The first copy to wake becomes Instance. A later copy, such as one that a reloaded scene
        // brings, destroys its whole GameObject, so callers always reach the first.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SyncTime(Action<string> success, Action<string> error)
    {
        StartCoroutine(Request("/time", null, success, error));
    }

    public void GetUserBal(Action<string> success, Action<string> error)
    {
        StartCoroutine(Request("/bal", null, success, error));
    }

    public void SendBet(string jsonData, Action<string> success, Action<string> error)
    {
        StartCoroutine(Request("/ts/bet", jsonData, success, error));
    }

    public void GetGameResult(Action<string> success, Action<string> error)
    {
        StartCoroutine(Request("/ts/game", null, success, error));
    }

    public void GetGameLastData(Action<string> success, Action<string> error)
    {
        StartCoroutine(Request("/ts/lt", null, success, error));
    }

    /// <summary>
    /// Sends the same body as UpdateDB_TS.UpdateUserInfo: the user, the stored points and "winnerTS".
    /// </summary>
    public void TakeWinning(Action<string> success, Action<string> error)
    {
        // The body takes the points and winnerTS that were saved in PlayerPrefs earlier; a key
        // that was never saved reads as an empty string.
        UpdateDB_TS.UserHistory user = new UpdateDB_TS.UserHistory();
        user.uname = PersistanceManagerScript.Instance.user_session;
        user.points = PlayerPrefs.GetString("points");
        user.winner = PlayerPrefs.GetString("winnerTS");
        StartCoroutine(Request("/winn", JsonUtility.ToJson(user), success, error));
    }

    public void LoginCheck(Action<string> success, Action<string> error)
    {
        StartCoroutine(Request("/login/check", null, success, error));
    }

    // A GET, or a JSON POST when jsonData is given.
    private IEnumerator Request(string path, string jsonData, Action<string> success, Action<string> error)
    {
        using (UnityWebRequest www = jsonData == null ? UnityWebRequest.Get(ConfigLoader.URL + path) : new UnityWebRequest(ConfigLoader.URL + path))
        {
            if (jsonData != null)
            {
                www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(jsonData));
                // A UnityWebRequest built with the bare constructor has no download handler, so
                // without this the reply text passed to success would not be there.
                www.downloadHandler = new DownloadHandlerBuffer();
                www.method = "POST";
                www.SetRequestHeader("Content-Type", "application/json");
            }
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
            www.timeout = 5;
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                error?.Invoke(www.error);
            }
            else
            {
                success?.Invoke(www.downloadHandler.text);
            }
        }
    }
}
