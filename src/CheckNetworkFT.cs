/*
 * Watches internet reachability once a 3-second startup wait has passed, and shows popupPanel when
 * the connection drops. When the connection is back and the panel is still up, it starts
 * synchronizeGame. That method waits for a safe timer window and then chains getLast,
 * getDetailsOnline and GetUserBal. Only when all three return non-null does it restore the last
 * result, the wheel and the cycle, clear the bet and hide the panel. The reload flag gates this: 1
 * lets a sync start, 0 marks one in flight, and every outcome of the chain sets it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckNetworkFT : MonoBehaviour
{
    public GameObject popupPanel;
    public InputField scoreD;
    private int reload = 1;
    private bool isConnected;
    private myTimer fTtimer;
    private FTGameControl fTGameControl;
    private PlayerPrefs_FT fTPlayerPref;
    private bool newScoreCoroutineRunning;
    private bool startupDelayOver;

   

    /// <summary>
    /// Finds the timer, the game controller and PlayerPrefs_FT in the scene. Update does nothing
    /// until the 3-second wait ends.
    /// </summary>
    IEnumerator Start()
    {
        fTtimer = FindObjectOfType<myTimer>();
        fTGameControl = FindObjectOfType<FTGameControl>();
        fTPlayerPref = FindObjectOfType<PlayerPrefs_FT>();
        yield return new WaitForSeconds(3f);
        startupDelayOver = true;
    }

    public void setOffline()
    {
        // Shows the panel and sets reload to 1 unless reload is already 1 and the panel is already
        // up. If a sync is in flight (reload 0), this re-arms it, so Update may start another
        // synchronizeGame on the next connected frame.
        if (reload != 1 || popupPanel.activeSelf == false)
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
            // A lost connection shows the panel only once, since the check needs the panel to be
            // hidden.
            if (isConnected == false && popupPanel.activeSelf == false)
            {
                popupPanel.SetActive(true);
                reload = 1;
            }
            else
            {
                // A failed chain leaves the panel shown and reload at 1, so the next connected
                // frame starts a new attempt at once.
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
        // Polls every half second while the timer is below 10 or above 54, so the requests begin
        // only with the timer between 10 and 54.
        while (fTtimer.myCoolTimer < 10 || fTtimer.myCoolTimer > 54)
        {
            yield return new WaitForSeconds(0.5f);
        }
        string username = PersistanceManagerScript.Instance.user_session;
        
        // Each stage runs only if the previous callback received a non-null response. Any null
        // ends the chain with reload at 1 and the panel still visible.
        StartCoroutine(fTPlayerPref.getLast(username, (response) => {
            if (response != null)
            {
                StartCoroutine(fTPlayerPref.getDetailsOnline(username, (res) => {
                    if(res != null)
                    { 
                        fTGameControl.lastD.text = PlayerPrefs.GetString("ltFT");
                        // float.Parse throws if either stored angle string is not a valid number.
                        fTGameControl.Wheel_Ball( float.Parse(PlayerPrefs.GetString("b_a_ft")), float.Parse(PlayerPrefs.GetString("w_a_ft")));
                        StartCoroutine(fTGameControl.GetUserBal(username, (balanceResponse) => {
                            if (balanceResponse != null)
                            {
                                fTGameControl.LoadCycle();
                                fTGameControl.ClearBet();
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
