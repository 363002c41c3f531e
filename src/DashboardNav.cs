/*
 * Drives the dashboard scene. On Start it fetches the balance from /bal into PlayerPrefs, and
 * every frame it shows the user ID and a total of tempBal plus betVal. Buttons load the game
 * scenes by build index, open or close the points-transfer panel, and log out through /logout.
 * updateUserBal posts points and that total to /addBal; on success it folds tempBal and betVal
 * into points and sets both to "0". Every request sends the session token header from
 * PersistanceManagerScript and uses ConfigLoader.URL as its base address.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Text;
using System;
using SimpleJSON;

public class DashboardNav : MonoBehaviour
{
    public InputField user;
    public InputField bal;
    public GameObject popupPanel;
    public Text t1;
    public Text ID;
    public Text points;
    public string username;
    public myTimer mt;
    /// <summary>
    /// Latch for Update's timer checks. It is set to 1 once the online coroutine has been stopped
    /// at 54, 44, 34, 24 or 14, and cleared at the next value ending in 3.
    /// </summary>
    public int count;
    private string userData;
    private string jsonString;
    public string balance;
    public string UpdBal;

    /// <summary>
    /// Request body for /addBal, which JsonUtility serialises as its two public string fields, Bal
    /// and tempBal.
    /// </summary>
    [System.Serializable]
    public class Balance
    {
        public string Bal;
        public string tempBal;
    }

    public Button FT;
    public Button TS;
    public Button R;
    public PlayerPrefs_FT preP_FT;
    public PlayerPrefs_R preP_R;
    public PlayerPrefs_TS preP_TS;

    /// <summary>
    /// Handles kept so an earlier run can be stopped before a new one is started.
    /// </summary>
    private Coroutine online;
    private Coroutine logout;
    private Coroutine balanceCoroutine;


    /// <summary>
    /// Countdown for refreshing the input fields. It starts at 0.1 and the refresh fires at 0.05,
    /// then resets to 0.1, so the fields update about every 0.05 seconds.
    /// </summary>
    private double reload = 0.1;
    
// Start is called before the first frame update
    void Start()
    {
        popupPanel.SetActive(false);            

        username = PersistanceManagerScript.Instance.user_session;
        // Stops any earlier balance fetch, so calling Start again through RefreshScreen never
        // leaves two requests writing PlayerPrefs.
        if(balanceCoroutine != null)
            StopCoroutine(balanceCoroutine);
        balanceCoroutine = StartCoroutine(GetUserBal(username));
        // Seeds betVal with "0" on first run, because Update and updateUserBal parse it as a
        // double every time.
        if (PlayerPrefs.HasKey("betVal"))
        {
           
        }
        else
        {
            PlayerPrefs.SetString("betVal","0");
        }
    }
   

    void Awake()
    {
        popupPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        reload -= Time.deltaTime;
        ID.text = username;
        // Shows the pending total, e.g. tempBal "150" and betVal "20" display 170. double.Parse
        // throws if either stored value is not a number.
        points.text = ((double.Parse(PlayerPrefs.GetString("tempBal")) + double.Parse(PlayerPrefs.GetString("betVal")))).ToString();
        // The Escape key, which Unity also raises for the Android back button, starts a logout.
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            Logout();
        }
        if (reload <= 0.05)
        {
            user.text = username;
            bal.text = PlayerPrefs.GetString("points");
            if(user.text != username)
            {
                SceneManager.LoadScene(1);
            }
            reload = 0.1;
        }
        // The while with break acts as an if: it runs at most once, while count is 0. So the
        // online coroutine, if one is held, is stopped once per matching second instead of on
        // every frame.
        if ((int)mt.myCoolTimer == 54 || (int)mt.myCoolTimer == 44 || (int)mt.myCoolTimer == 34 || (int)mt.myCoolTimer == 24 || (int)mt.myCoolTimer == 14)
        {
            while (count == 0)
            {
                if (online != null)
                {
                    StopCoroutine(online);
                }
                count++;
                break;
                
            }
        }
        // Clearing count one second later re-arms the stop for the next matching value. The value
        // 3 clears it although 4 is not in the stop list.
        if ((int)mt.myCoolTimer == 53 || (int)mt.myCoolTimer == 43 || (int)mt.myCoolTimer == 33 || (int)mt.myCoolTimer == 23 || (int)mt.myCoolTimer == 13 || (int)mt.myCoolTimer == 3)
        {
            count = 0;
        }
    }
    /// <summary>
    /// Calls /login/check and loads scene 0 when the status is "0" or differs from the uniqid saved
    /// in PlayerPrefs. A failed request only stops the online coroutine.
    /// </summary>
    public IEnumerator LoginCheck(string username)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/login/check"))
        {
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
                if (online != null)
                {
                    StopCoroutine(online);
                }
            }
            else
            {
                jsonString = www.downloadHandler.text;
                JSONObject jsonO = (JSONObject)JSON.Parse(jsonString);
                // Reads status from the first element of the first element of the response, so the
                // JSON must be nested at least two levels deep.
                if(jsonO[0][0]["status"].Value == "0" || jsonO[0][0]["status"].Value != PlayerPrefs.GetString("uniqid"))
                {
                    SceneManager.LoadScene(0);
                }

            }
        }
    }

    /// <summary>
    /// The scene indices follow the build settings: 2, 3 and 4 for the games, 0 after logout and 1
    /// for the reload check in Update.
    /// </summary>
    public void Roulette()
    {
        SceneManager.LoadScene(2);
    }
    
    public void FunTarget()
    {
        SceneManager.LoadScene(3);
    }

    public void TitliSorat()
    {
        SceneManager.LoadScene(4);
    }

    public void display_transp()
    {
        popupPanel.SetActive(true);
    }

    public void close_transp()
    {
        // Resets the PointsTransferScreen on the panel and clears t1 before hiding the panel.
        PointsTransferScreen screen = popupPanel.GetComponent<PointsTransferScreen>();
        screen.resetValues();        
        t1.text = string.Empty;
        popupPanel.SetActive(false);
    }

    public void transp()
    {
    }

    public void AppExit()
    {
        Application.Quit();
    }

    public IEnumerator Session_Logout(string username)
    {
        // An empty username skips the server and goes straight to scene 0.
        if (username != string.Empty)
        {
            using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/logout"))
            {
                www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    Debug.Log(www.downloadHandler.text);
                    // The stored keys are cleared and scene 0 loaded only after /logout succeeds.
                    // On a failed request the user stays on the dashboard with the session intact.
                    PersistanceManagerScript.setKey(null, null, null);
                    SceneManager.LoadScene(0);
                }
            }
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }

    public void Logout()
    {
        // Stops a logout already in progress, so repeated Escape presses leave only the newest
        // Session_Logout coroutine running.
        if(logout != null)
        {
            StopCoroutine(logout);
        }
        logout = StartCoroutine(Session_Logout(username));
    }

    public IEnumerator GetUserBal(string username)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(ConfigLoader.URL + "/bal"))
        {
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
                jsonString = www.downloadHandler.text;
                JSONObject jsonO = (JSONObject)JSON.Parse(jsonString);
                // Copies points, tempBal and the three winner values from the first entry of /bal
                // into PlayerPrefs, where Update and updateUserBal read them. On failure the
                // stored values stay as they were.
                PlayerPrefs.SetString("points", jsonO[0][0]["points"].Value);
                PlayerPrefs.SetString("tempBal", jsonO[0][0]["tempBal"].Value);
                PlayerPrefs.SetString("winnerR", jsonO[0][0]["winnerR"].Value);
                PlayerPrefs.SetString("winnerFT",jsonO[0][0]["winnerFT"].Value);
                PlayerPrefs.SetString("winnerTS", jsonO[0][0]["winnerTS"].Value);
            }
        }
    }

    public void UpdateUserInfo()
    {
          StartCoroutine(updateUserBal()); 
    }

    /// <summary>
    /// Re-runs Start, which hides the popup, re-reads the session user and restarts the balance
    /// fetch.
    /// </summary>
    public void RefreshScreen()
    {
        Start();
    }

    private IEnumerator updateUserBal()
    {
        // The tempBal sent is the same sum shown on screen, e.g. tempBal 150 plus betVal 20 sends
        // "170".
        var jsonData = JsonUtility.ToJson(new Balance()
        {
            Bal = PlayerPrefs.GetString("points"),
            tempBal = ((double.Parse(PlayerPrefs.GetString("tempBal")) + double.Parse(PlayerPrefs.GetString("betVal")))).ToString()
        });

        var request = new UnityWebRequest(ConfigLoader.URL + "/addBal");
        request.uploadHandler = new UploadHandlerRaw(Encoding.ASCII.GetBytes(jsonData.ToCharArray()));
        request.downloadHandler = new DownloadHandlerBuffer();
        request.method = "POST";
        request.useHttpContinue = false;
        // A 5-second limit turns a stalled request into an error, which leaves PlayerPrefs
        // unchanged.
        request.timeout = 5;

        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);

        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.Log(request.error);
        }
        else
        {
            // On success, points absorbs both pending amounts: points 1000, tempBal 150 and betVal
            // 20 becomes 1170, and the other two are set to "0".
            PlayerPrefs.SetString("points", (double.Parse(PlayerPrefs.GetString("points")) + double.Parse(PlayerPrefs.GetString("tempBal")) + double.Parse(PlayerPrefs.GetString("betVal"))).ToString());
            PlayerPrefs.SetString("tempBal", "0");
            PlayerPrefs.SetString("betVal","0");
        }
        // The request is disposed by hand because it is not inside a using block like the other
        // requests.
        request.Dispose();
    }
}
