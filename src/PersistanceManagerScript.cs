/*
 * Keeps one object alive across scene loads to hold the logged-in session name and the OAuth token
 * parts. The request classes read these through static fields to build an Authorization header.
 * setKey and setOauthValues only store values. When the application quits, a logout GET is started
 * with the same header.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class PersistanceManagerScript : MonoBehaviour
{
    public string user_session;
    public static string headerkey;
    public static string token_Type;
    public static string headerToken;
    public static string refresh_Token;
    public string expires_in;
    public string scope;
    public static PersistanceManagerScript Instance { get; set; }

    public void Awake()
    {
        // The first instance becomes the shared one and survives scene changes; any later copy
        // destroys its own GameObject.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        // The header name is static so the request classes can read it without holding an
        // instance.
        headerkey = "Authorization";
    }
    private void OnApplicationQuit(){

        StartCoroutine(Session_Logout(user_session));
    }

    public IEnumerator Session_Logout(string username){
        // Only the empty string skips the logout; a null name still sends the request.
        if(username != string.Empty){
            var logout_url = ConfigLoader.URL + "/logout";
            using (UnityWebRequest www = UnityWebRequest.Get(logout_url)){
                // The header value is the token type, one space, then the access token, both as
                // set by setKey.
                www.SetRequestHeader(headerkey, token_Type+" "+headerToken);
                yield return www.SendWebRequest();
                if(www.isNetworkError || www.isHttpError) {
                    Debug.Log(www.error);
                }
                else
                {                
                    Debug.Log(www.downloadHandler.text);
                }
            }
        }
    }
    /// <summary>
    /// Static, so the token can be stored before any instance exists or is looked up.
    /// </summary>
    public static void setKey(string tokenType, string Access_token, string refreshToken){
        token_Type = tokenType;
        headerToken = Access_token;
        refresh_Token = refreshToken;
    }

    public void setOauthValues(string expiresin, string scopeAuth){
        expires_in = expiresin;
        scope = scopeAuth;
    }
}
