/*
 * Drives a login screen from the keyboard: Tab moves focus between the user and pass fields,
 * keypad Enter submits, and Escape quits. LoginDB starts a coroutine that posts the "GK"-prefixed
 * username and the password, each Base64-encoded twice, to ConfigLoader.URL + "/login". The
 * coroutine parses the JSON reply, hands the token values to PersistanceManagerScript and, when
 * the status fields accept the login, stores the returned values in PlayerPrefs and loads scene 1.
 * Session_Logout and onStatus send GET requests whose header is built from the token that
 * PersistanceManagerScript keeps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Net;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System.Security.Cryptography.X509Certificates;
using SimpleJSON;
using System;
using System.Text;


public class Login : MonoBehaviour
{
	public string currentTab = string.Empty;
	private string username;
	private string password;
	public InputField user;
	public InputField pass;
	public GameObject popupPanel;
	public static string u_name;
	public Text loginStatus;
	public Button login;
	public Button close;
	string jsonString;
	public Sprite dlogin;
	public Sprite dclose;
	public Sprite alogin;
	public Sprite aclose;
	string u_pass;
	string status;
	string on_off;
	private Coroutine loginCoroutine;
	private IEnumerator loginRoutine;
	private Coroutine con;
	private Coroutine cexit;
	[HideInInspector]
	public string publickey;
	[HideInInspector]
	public string generatedjson;
	bool test;
	private float t1, t2;
	// Use this for initialization
	public void Start ()
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, so a missing, empty or
		// non-positive stored bet is reset to "0". A positive value is kept as it is.
		string temp_bet = PlayerPrefs.GetString ("tempBet");
		if (temp_bet != null && temp_bet.Length > 0 && int.Parse (temp_bet) > 0) {
		} else {
			PlayerPrefs.SetString ("tempBet", "0");
		}

		// currentTab is still empty here, so the first Tab press selects user again. Only later
		// presses alternate between the two fields.
		user.Select ();

	}
	// Update is called once per frame
	public void Update ()
	{
		// The order is empty → user → pass → user → pass…, and each step updates currentTab so the
		// next press moves on.
		if (Input.GetKeyUp (KeyCode.Tab)) {
			
			if (currentTab == string.Empty) {
				user.Select ();
				currentTab = "user";
			} else if (currentTab == "user") {
				pass.Select ();
				currentTab = "pass";
			} else if (currentTab == "pass") {
				user.Select ();
				currentTab = "user";
			}
		}
	
		// Only the numeric keypad's Enter key is checked, not the main Return key. The sprite swap
		// marks login as active and close as inactive before the request starts.
		if (Input.GetKeyUp (KeyCode.KeypadEnter)) {
			login.GetComponent<Image> ().overrideSprite = alogin;

			close.GetComponent<Image> ().overrideSprite = dclose;
			LoginDB ();



		}
		if (Input.GetKeyUp (KeyCode.Escape)) {
			login.GetComponent<Image> ().overrideSprite = dlogin;

			close.GetComponent<Image> ().overrideSprite = aclose;
			exitApp ();
		}

		// This is assigned every frame, so the screen never dims while this component is running.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void LoginDB ()
	{
		// A new submission replaces any request still in flight, so only the latest reply can
		// update loginStatus or load the next scene.
		if (loginCoroutine != null) {
			StopCoroutine (loginCoroutine);
			// A stopped coroutine does not leave its using block, so its request is disposed here.
			((IDisposable)loginRoutine).Dispose ();
		}

		// The username stored here is also what Session_Logout and onStatus check or reuse later.
		username = "GK" + user.text;
		password = pass.text;
		loginRoutine = newlogin (username, password);
		loginCoroutine = StartCoroutine (loginRoutine);
	}

	/// <summary>
	/// Encodes the text to UTF-8 and Base64, then Base64-encodes that result's UTF-8 bytes again.
	/// For example, "a" becomes "YQ==" and then "WVE9PQ==".
	/// </summary>
	string doubleBase64Encoder (string key)
	{
		var valueBytes = System.Text.Encoding.UTF8.GetBytes (key);
		var returnValue = Convert.ToBase64String (valueBytes);
		valueBytes = System.Text.Encoding.UTF8.GetBytes (returnValue);
		var returnValue2 = Convert.ToBase64String (valueBytes);
		return returnValue2;
	}

	IEnumerator newlogin (string uname, string upass)
	{
	


		string encodedUsername = doubleBase64Encoder (uname);

		string encodedPassword = doubleBase64Encoder (upass);

		WWWForm form = new WWWForm ();
		form.AddField ("uname", encodedUsername);
		form.AddField ("upass", encodedPassword);
		t1 = Time.time;
		using (UnityWebRequest www = UnityWebRequest.Post (ConfigLoader.URL + "/login", form)) {
			
			yield return www.SendWebRequest ();
			
			// Both network and HTTP errors end here. The error text and any response body are
			// joined with "---" and shown to the user, and no scene change happens.
			if (www.isNetworkError || www.isHttpError) {
				Debug.Log (www.uploadProgress);
				if (www.isNetworkError) {
					Debug.Log (www.error + " network error");


				} else {
					Debug.Log (www.error + " httperror");
				}
				loginStatus.text = www.error + "---" + www.downloadHandler.text;
			} else {
				Debug.Log ("Form upload complete!");
				jsonString = www.downloadHandler.text;
				// The token values are stored before the status check, so they are handed to
				// PersistanceManagerScript even when the login is then refused.
				JSONNode N = JSON.Parse (jsonString);
				status = N ["result"] ["status"].Value;
				on_off = N ["result"] ["on_off"].Value;
				string access_token = N ["result"] ["token"] ["access_token"].Value;
				string expires_in = N ["result"] ["token"] ["expires_in"].Value;
				string token_type = N ["result"] ["token"] ["token_type"].Value;
				string scope = N ["result"] ["token"] ["scope"].Value;
				string reftoken = N ["result"] ["token"] ["refresh_token"].Value;
				PersistanceManagerScript.setKey (token_type, access_token, reftoken);
				PersistanceManagerScript.Instance.setOauthValues (expires_in, scope);
				
				// Success needs status other than "0" and on_off exactly "0". For example, status
				// "57" with on_off "0" succeeds, while the same status with on_off "1" shows the
				// refusal message. The accepted status is later saved as "uniqid".
				if (status != "0" && on_off == "0") {
					loginStatus.text = "Success";

					PersistanceManagerScript.Instance.user_session = "GK" + user.text;

					if (con != null) {
						StopCoroutine (con);
					}
					PlayerPrefs.SetString ("points", N ["result"] ["points"].Value);
					PlayerPrefs.SetString ("tempBal", N ["result"] ["tempBal"].Value);
					PlayerPrefs.SetString ("winnerR", N ["result"] ["winnerR"].Value);
					PlayerPrefs.SetString ("winnerFT", N ["result"] ["winnerFT"].Value);
					PlayerPrefs.SetString ("winnerTS", N ["result"] ["winnerTS"].Value);
					PlayerPrefs.SetString ("uniqid", status);
					// All PlayerPrefs values are written before scene 1 is loaded.
					SceneManager.LoadScene (1);
				} else {
					loginStatus.text = "You Have Already LoggedIn Or You Are Blocked";
				}
			}
		}
	}

	/// <summary>
	/// Builds an HTTP Basic Authorization value from "user:password" encoded as ISO-8859-1 and then
	/// Base64. For example, "a" and "b" give "Basic YTpi".
	/// </summary>
	string authenticate (string username, string password)
	{
		string auth = username + ":" + password;
		auth = System.Convert.ToBase64String (System.Text.Encoding.GetEncoding ("ISO-8859-1").GetBytes (auth));
		auth = "Basic " + auth;
		return auth;
	}

	IEnumerator makeRequest ()
	{
		string authorization = authenticate ("YourUserName", "YourPassWord"); 
		string url = "yourUrlWithoutUsernameAndPassword";
	
		UnityWebRequest www = UnityWebRequest.Get (url);
		www.SetRequestHeader ("Authorization", "Token_type " + PersistanceManagerScript.headerToken);
		yield return www.SendWebRequest ();
		if (www.isNetworkError || www.isHttpError) {
			Debug.Log (www.error);
		} else {
			print (www.downloadHandler.text);
			// Show results as text
		}
	}

	public IEnumerator UpdateLogin (string username, string password)
	{

		yield return null;
	}

	/// <summary>
	/// Calls the server only if LoginDB has set a username. After a successful reply it clears the
	/// fields and stored keys, then quits. On an error it only logs, so the app stays open. With no
	/// username it quits at once.
	/// </summary>
	public IEnumerator Session_Logout ()
	{
		if (username != null && username.Length > 0) {
			using (UnityWebRequest www = UnityWebRequest.Get (ConfigLoader.URL + "/logout")) {
				www.SetRequestHeader (PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
				yield return www.SendWebRequest ();
			
				if (www.isNetworkError || www.isHttpError) {
					Debug.Log (www.error);
				} else {
					Debug.Log (www.downloadHandler.text);
					jsonString = www.downloadHandler.text;
					user.text = string.Empty;
					pass.text = string.Empty;
					loginStatus.text = string.Empty;
					PersistanceManagerScript.setKey (null, null, null);
					Application.Quit ();
				}
			}
		} else {
			Application.Quit ();
		}
	}

	public IEnumerator onStatus ()
	{
		// Random.Range with int arguments excludes the upper bound, so the id lies between 100000
		// and 999998.
		string uniq = UnityEngine.Random.Range (100000, 999999).ToString ();

		string user_id = username + "-" + uniq;
		PlayerPrefs.SetString ("uniqid", uniq);
		using (UnityWebRequest www = UnityWebRequest.Get (ConfigLoader.URL + "/on_status")) {
			www.SetRequestHeader (PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
			yield return www.SendWebRequest ();
	
			if (www.isNetworkError || www.isHttpError) {
				Debug.Log (www.error);
			} else {
				Debug.Log (www.downloadHandler.text);
				jsonString = www.downloadHandler.text;
				Debug.Log (jsonString);
				// Scene 1 loads only after a successful reply. Errors are just logged.
				SceneManager.LoadScene (1);
			}
		}
	}
	
	public void exitApp ()
	{
	
		
		
		// Application.Quit has no effect when running inside the Unity editor.
		Application.Quit ();
	}
}
