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
            // The header value is the token type, a space, then the token.
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + ' ' + PersistanceManagerScript.headerToken);
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                OnlineVersion = www.downloadHandler.text;
                // Versions are compared as floats, not as dotted numbers. For example, "1.10"
                // parses as 1.1, which is lower than "1.9".
                if (OnlineVersion != string.Empty && float.Parse(OnlineVersion) <= float.Parse(gameVersion))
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
