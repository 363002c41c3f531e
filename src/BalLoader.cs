/*
 * Reads the session user name in Awake, then in Start parses the balance stored under the "points"
 * key in PlayerPrefs and shows it in scoreD.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using UnityEngine.Networking;

public class BalLoader : MonoBehaviour
{
    public myTimer mt;
    public int bal;
    public int balTemp; 
    public InputField scoreD;
    public string u_name;
    public GameObject popupPanel;
    public double timer = 5;

    
    public void Awake()
    {
        u_name = PersistanceManagerScript.Instance.user_session;
    }

    public void Start()
    {
        // int.Parse throws unless the stored string is a whole number, so a saved value such as
        // "12.5" stops Start before the field is filled.
        bal = int.Parse(PlayerPrefs.GetString("points")); 
        scoreD.text = bal.ToString();
    }

    public void load_bal(string u_name)
    {
    }

    public void Update()
    {

    }
}
