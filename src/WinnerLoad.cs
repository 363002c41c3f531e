/*
 * Shows the number saved in PlayerPrefs under "winnerTS" in the winner field. It reads that number
 * on Awake and on Start, then again every 5 seconds as timer counts down in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using SimpleJSON;

public class WinnerLoad : MonoBehaviour
{
    public InputField winner;
    public double win, winTemp;
	public string u_name;
    public myTimer mt;
    public double timer = 5;
    // Use this for initialization
    public void Awake ()
	{
        u_name = PersistanceManagerScript.Instance.user_session;
        load_win(u_name);
    }
    public void Start()
    {
        load_win(u_name);
    }
    public void load_win(string u_name)
    {
        // double.Parse throws if the key is unset, because the empty default is not a number.
        win = double.Parse(PlayerPrefs.GetString("winnerTS"));
        winner.text = win.ToString();
    }
    public void load_winBG(string u_name)
    {

    }
    // Update is called once per frame
    public void Update () 
	{
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            load_win(u_name);
            // Reset to 5 rather than adding 5, so any leftover overshoot is dropped.
            timer = 5;
        }
    }
}
