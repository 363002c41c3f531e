/*
 * Shows up to five recent results from the space-separated "ltR" player preference, each coloured
 * by GetColor, and reloads them once each time the myTimer countdown passes 53.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;

public class RLast10Data : MonoBehaviour {
    public InputField load_data;
    public myTimer mt;
    string dataHold;
    public Text m1;
    public Text m2;
    public Text m3;
    public Text m4;
    public Text m5;


    float timer = 1;
    int count = 1;

    Dictionary<string, Sprite> betVal = new Dictionary<string, Sprite>();


    public void Awake()
    {
        load();
	}
    public void Start() {
        load();
    }
    /// <summary>
    /// Slot i takes the i-th space-separated token, and missing or empty tokens leave that Text
    /// unchanged, so "17 0" sets only m1 and m2.
    /// </summary>
    public void load() {
        dataHold = PlayerPrefs.GetString("ltR");
        string[] spl = dataHold.Split(' ');

        if(spl.Length > 0 && spl[0] != string.Empty)
        {
            m1.text = spl[0];
            m1.color = GetColor(spl[0]);
        }
        if (spl.Length > 1 && spl[1] != string.Empty) { 
            m2.text = spl[1];
            m2.color = GetColor(spl[1]);
        }
        if (spl.Length > 2 && spl[2] != string.Empty) { 
            m3.text = spl[2];
            m3.color = GetColor(spl[2]);
        }
        if (spl.Length > 3 && spl[3] != string.Empty) { 
            m4.text = spl[3];
            m4.color = GetColor(spl[3]);
        }
        if (spl.Length > 4 && spl[4] != string.Empty) { 
            m5.text = spl[4];
            m5.color = GetColor(spl[4]);
        }
    }

    /// <summary>
    /// "0" and "00" are green. Within 1–10 and 19–28 even numbers are black, elsewhere odd ones
    /// are, and all the rest are red, so 20 and 11 are black and 12 is red. Non-numeric input makes
    /// int.Parse throw.
    /// </summary>
    Color GetColor(string v)
    {
        int num = int.Parse(v);
        
        if (v == "00" || v == "0")
        {
            return Color.green;
        }
        if ((num >= 1 && num <= 10) || (num >= 19 && num <= 28))
        {
            if (num % 2 == 0)
            {
                return Color.black;
            }
        }
        else
        {
            if (num % 2 != 0)
            {
                return Color.black;
            }
        }
        return Color.red;
        
    }

    public void Update() {


        // count makes the reload happen only on the first frame at 53, and reaching 52 re-arms it.
        if ((int)(mt.myCoolTimer) == 53)
        {
            while (count == 1)
            {
                load();
                count = 0;
            }

        }
        if ((int)mt.myCoolTimer == 52)
        {
            count = 1;
        }
        if ((int)mt.myCoolTimer == 10)
        {
            timer = 1;
        }
    }
}
