using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Watches internet reachability after a 3-second startup wait and shows popupPanel on loss. On
/// reconnection with the panel up, it runs synchronizeGame, which waits for the timer to be between
/// 10 and 54 and then chains getLast, getDetailsOnline and GetUserBal. After full success it
/// re-runs the ten-result display and the controller's start-up, sets the wheel and ball and clears
/// the bet before hiding the panel. The reload flag works the same way: 1 lets a sync start and 0
/// marks one running.
/// </summary>
public class CheckNetworkTS : MonoBehaviour
{
    public GameObject popupPanel;
    private int reload = 1;
    private bool isConnected;
    private myTimer tStimer;
    private TSGameControl tSGameControl;
    private PlayerPrefs_TS tSPlayerPref;
    private bool newScoreCoroutineRunning;
    private bool startupDelayOver;

   

    /// <summary>
    /// Looks up the timer, the TSGameControl and the PlayerPrefs_TS instances, then holds Update
    /// off for 3 seconds.
    /// </summary>
    IEnumerator Start()
    {
        tStimer = FindObjectOfType<myTimer>();
        tSGameControl = FindObjectOfType<TSGameControl>();
        tSPlayerPref = FindObjectOfType<PlayerPrefs_TS>();
        yield return new WaitForSeconds(3f);
        startupDelayOver = true;
    }

    public void setOffline()
    {
        // While a sync is running (reload 0) with the panel up, this does nothing. In every other
        // case it shows the panel and sets reload to 1.
        if (reload != 0 || popupPanel.activeSelf == false)
        {
            reload = 1;
            popupPanel.SetActive(true);
        }
    }

    void Update()
    {
        if(startupDelayOver == true)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                isConnected = false;
            }
            else
            {
                isConnected = true;
            }
            if (isConnected == false && popupPanel.activeSelf == false)
            {
                popupPanel.SetActive(true);
                reload = 1;
            }
            else
            {
                // Setting reload to 0 right after the start keeps later frames from launching a
                // second sync while the chain waits on the timer or the network.
                if (isConnected == true && popupPanel.activeSelf == true && reload == 1)
                {
                    StartCoroutine(synchronizeGame());
                    reload = 0;
                }
            }
        }
    }


    public IEnumerator synchronizeGame()
    {
        // Waits half a second at a time until the timer is between 10 and 54, e.g. a value of 57
        // keeps it waiting.
        while (tStimer.myCoolTimer < 10 || tStimer.myCoolTimer > 54)
        {
            yield return new WaitForSeconds(0.5f);
        }
        string username = PersistanceManagerScript.Instance.user_session;
        
        // Any null response in the chain sets reload back to 1 and leaves the panel up, so the
        // next connected frame retries.
        StartCoroutine(tSPlayerPref.getLast(username, (response) => {
            if (response != null)
            {
                StartCoroutine(tSPlayerPref.getDetailsOnline(username, (res) => {
                    if(res != null)
                    { 
                        // Calls l10d.Start and, once the balance arrives, tSGameControl.Start
                        // directly, re-running their start-up logic after the fetches.
                        tSGameControl.l10d.Start();
                        // Reads the ball and wheel angles from b_a_ts and w_a_ts in PlayerPrefs,
                        // and float.Parse throws if either is not numeric.
                        tSGameControl.Wheel_Ball( float.Parse(PlayerPrefs.GetString("b_a_ts")), float.Parse(PlayerPrefs.GetString("w_a_ts")));
                        StartCoroutine(tSGameControl.GetUserBal(username, (r) => {
                            if (r != null)
                            {
                                tSGameControl.Start();
                                tSGameControl.clearBetOnly();
                                popupPanel.SetActive(false);
                                reload = 1;
                            }
                            else
                            {
                                reload = 1;
                            }
                        }));
                    }
                    else
                    {
                        reload = 1;
                    }
                   
                }));
            }
            else
            {
                reload = 1;
            }
        }));
    }
}
