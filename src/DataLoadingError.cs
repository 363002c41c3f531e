/*
 * Every three seconds, fetches a status text file over HTTP and updates the popup panel. The panel
 * is hidden when the reply is exactly "1". Otherwise it is shown only while both the saved
 * PlayerPrefs strings ltFT and winner are empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class DataLoadingError : MonoBehaviour
{
    public GameObject popupPanel;
    public float r = 3f;

    public IEnumerator NetCheck()
    {
        using (UnityWebRequest www = UnityWebRequest.Get("https://status.example/Check/CheckNetConnection.txt"))
        {
            yield return www.SendWebRequest();

            if (www.downloadHandler.text == "1")
            {
                popupPanel.SetActive(false);
            }
            else
            {
                // If the reply is not "1", a stored value under either key still keeps the panel
                // hidden.
                if (PlayerPrefs.GetString("ltFT") == string.Empty && PlayerPrefs.GetString("winner") == string.Empty)
                {
                    popupPanel.SetActive(true);
                }
                else
                {
                    popupPanel.SetActive(false);
                }
            }
        }
    }


    private void Update()
    {
        // r counts down in seconds. When it reaches zero it resets to 3 and starts another request
        // without waiting for the previous one to finish.
        r -= Time.deltaTime;

        if (r <= 0)
        {
            r = 3f;
            StartCoroutine(NetCheck());
        }
    }
}
