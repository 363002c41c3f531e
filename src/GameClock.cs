/*
 * Keeps a local countdown of the seconds left in a one-minute round, seeded from the server
 * through TitliDBManager.SyncTime. It publishes each whole-second change to
 * TSDataManager.Instance.Timer and to the clock text. Update counts down only after the first
 * successful sync sets connected. When the count drops below zero it adds 60 and re-arms a resync,
 * which fires once at the 30-second mark. While the timer is between 15 and 10, a coroutine
 * flashes the Image color.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameClock : MonoBehaviour
{
    public Text gameClock;
    double timeLeft;
    int timer;
    bool syncFlag = true;
    int failedAttempts = 0;
    bool connected = false;
    bool blinkDone = true;

    bool toggle=false;

    Color normalColor, blinkColor;

    void Start()
    {
        Debug.Log("game clock start");
        SyncTime(success => { connected = true; });
        normalColor = gameObject.GetComponent<Image>().color;
        blinkColor = new Color(8f / 255f, 233f / 255f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (connected)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0)
            {
                // Adding 60 instead of resetting keeps the overrun fraction, so -0.02 becomes
                // 59.98 and displays as 59.
                timeLeft += 60;
                syncFlag = true;

            }
            int secondsLeft = (int)Math.Floor(timeLeft);
            // Only a change of whole second touches the shared timer and the text, so
            // TSDataManager consumers see one update per second.
            if (secondsLeft != timer)
            {
                timer = secondsLeft;
                TSDataManager.Instance.Timer = timer;
                gameClock.text = "00:" + timer.ToString("00");
            }
            if (secondsLeft == 30 && syncFlag)
            {
                syncFlag = false;
                SyncTime(null);

            }

        }

    if(blinkDone)
    {
      if(timer>=10 && timer<=15)
        {
          blinkDone=false;
          StartCoroutine(Blinking());
        }
    }

    }
    IEnumerator Blinking(){
        bool toggle = true;
        // The loop ends once timer leaves the 10 to 15 range. It then restores the normal color
        // and sets blinkDone, so Update can start a new flash in a later round.
        while(timer>=10 && timer<=15){
            if(toggle){
                gameObject.GetComponent<Image>().color=blinkColor;
                toggle=false;
            }
            else if(!toggle){
                gameObject.GetComponent<Image>().color=normalColor;
                toggle=true;
            }
            yield return new WaitForSeconds(0.5f);
        }
        gameObject.GetComponent<Image>().color=normalColor;
        blinkDone=true;
    }
    /// <summary>
    /// Failures are retried recursively. failedAttempts counts consecutive errors, and after the
    /// third one the method stops silently; a success resets the count. If the start-up sync never
    /// succeeds, connected stays false and the clock never runs.
    /// </summary>
    void SyncTime(Action<string> onSuccess)
    {
        TitliDBManager.Instance.SyncTime(
           success => {
               timeLeft = double.Parse(success);
               failedAttempts = 0;
               onSuccess?.Invoke(success);
           },
           error =>
           {
               Debug.Log(error);
               failedAttempts++;
               if (failedAttempts < 3)
               {
                   SyncTime(onSuccess);
               }
           });
    }
    void TempConfig()
    {
        PersistanceManagerScript.headerkey = "Authorization";
        PersistanceManagerScript.token_Type="bearer";
        PersistanceManagerScript.headerToken = "YOUR_AUTH_TOKEN";

        ConfigLoader.URL = "http://gameserver.example:3033";
    }
}
