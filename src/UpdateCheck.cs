/*
 * Fetches a version string from the server's "/version" endpoint once, on Start, and shows the
 * CheckUpdate object only when that online version is higher than gameVersion. The request carries
 * the same authorization header, built from PersistanceManagerScript, as the game's other server
 * calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class UpdateCheck : MonoBehaviour {
    public GameObject CheckUpdate;
    public float checkTimer=2;
    public string gameVersion;
    public string OnlineVersion;

	public void Start () {      
            StartCoroutine(VersionUpdate());       
	}

    public  IEnumerator VersionUpdate()
    {
        using (UnityWebRequest www = UnityWebRequest.Get( ConfigLoader.URL + "/version"))
        {
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + ' ' + PersistanceManagerScript.headerToken);
            yield return www.SendWebRequest();

            // On a network or HTTP error only the error is logged, so CheckUpdate keeps whatever
            // active state it already had.
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                OnlineVersion = www.downloadHandler.text;
                // Versions are compared as dotted numbers, so "1.10" is higher than "1.9".
                if (OnlineVersion != string.Empty && new System.Version(OnlineVersion) <= new System.Version(gameVersion))
                {
                    Debug.Log("Version Check Pass:Online:" + OnlineVersion + " Game:" + gameVersion);
                    CheckUpdate.SetActive(false);
                }
                else if (OnlineVersion == string.Empty)
                {
                    CheckUpdate.SetActive(false);
                }
                else
                {
                    CheckUpdate.SetActive(true);
                    Debug.Log("Version Check Fail:Online:" + OnlineVersion + " Game:" + gameVersion);
                }
            }
        }
    }
}
