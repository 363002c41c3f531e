/*
 * Marks the winning board button for the result stored under res_r. While the integer part of
 * mt.myCoolTimer is 46 to 53, it places a crown image over that button and flashes the button's
 * normal colour between opaque and transparent every delay seconds. Start maps result strings to
 * 50 buttons in allButtons, and Update looks the result up there, so a stored value that is not
 * one of those keys throws. Leaving the window destroys the crown once and re-arms it for the next
 * round.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ResultBlinkR : MonoBehaviour {

	public Button b00;
	public Button b0;
	public Button b1;
	public Button b2;
	public Button b3;
	public Button b4;
	public Button b5;
	public Button b6;
	public Button b7;
	public Button b8;
	public Button b9;
	public Button b10;
	public Button b11;
	public Button b12;
	public Button b13;
	public Button b14;
	public Button b15;
	public Button b16;
	public Button b17;
	public Button b18;
	public Button b19;
	public Button b20;
	public Button b21;
	public Button b22;
	public Button b23;
	public Button b24;
	public Button b25;
	public Button b26;
	public Button b27;
	public Button b28;
	public Button b29;
	public Button b30;
	public Button b31;
	public Button b32;
	public Button b33;
	public Button b34;
	public Button b35;
	public Button b36;
	public Button bF12;
	public Button bS12;
	public Button bT12;
	public Button bEven;
	public Button bOdd;
	public Button bRed;
	public Button bBlack;
	public Button b3_36;
	public Button b2_35;
	public Button b1_34;
	public Button b1_18;
	public Button b19_36;

	/// <summary>
	/// Maps result strings to buttons; it is filled once in Start, which Unity runs before the
	/// first Update reads it.
	/// </summary>
	private Dictionary<string, Button> allButtons = new Dictionary<string, Button> ();


	public Sprite winImage;
	private GameObject crown;
	public myTimer mt;
	public string temp;



	/// <summary>
	/// Seconds between colour flips; 0.45 gives a full opaque-transparent cycle about every 0.9
	/// seconds.
	/// </summary>
	public double delay = 0.45;
	public double timer = 0.45;
	/// <summary>
	/// 1 means the next flip makes the button opaque; 0 means it makes the button transparent.
	/// </summary>
	public int lite=1;
	/// <summary>
	/// True while no crown exists for the current window; it is cleared when one is made, so only
	/// one crown is created per window.
	/// </summary>
	private bool showWinningIcon=true;


	/// <summary>
	/// Sets alpha to 0 on the normal and highlighted tint of every mapped button, keeping the RGB,
	/// so a button left opaque from an earlier round does not stay lit.
	/// </summary>
	public void OffAll(){
		foreach(var b in allButtons.Values){
				ColorBlock cb = b.colors;
				cb.normalColor = new Color32(245, 245, 245, 0);
				cb.highlightedColor = new Color32(245, 245, 245, 0);
				b.colors = cb;
		}
	}
	void Start(){
		allButtons.Add ("00", b00);//1
		allButtons.Add ("f12", bF12);//2
		allButtons.Add ("s12", bS12);//3
		allButtons.Add ("t12", bT12);//4
		allButtons.Add ("even", bEven);//5
		allButtons.Add ("odd", bOdd);//6
		allButtons.Add ("red", bRed);//7
		allButtons.Add ("black", bBlack);//8
		allButtons.Add ("1_18", b1_18);//9
		allButtons.Add ("19_36", b19_36);//10
		allButtons.Add ("1_34", b1_34);//11
		allButtons.Add ("2_35", b2_35);//12
		allButtons.Add ("3_36", b3_36);//13
		allButtons.Add ("0", b0);//14
		allButtons.Add ("1", b1);//15
		allButtons.Add ("2", b2);//16
		allButtons.Add ("3", b3);//17
		allButtons.Add ("4", b4);//18
		allButtons.Add ("5", b5);//19
		allButtons.Add ("6", b6);//20
		allButtons.Add ("7", b7);//21
		allButtons.Add ("8", b8);//22
		allButtons.Add ("9", b9);//23
		allButtons.Add ("10", b10);//24
		allButtons.Add ("11", b11);//25
		allButtons.Add ("12", b12);//26
		allButtons.Add ("13", b13);//27
		allButtons.Add ("14", b14);//28
		allButtons.Add ("15", b15);//29
		allButtons.Add ("16", b16);//30
		allButtons.Add ("17", b17);//31
		allButtons.Add ("18", b18);//32
		allButtons.Add ("19", b19);//33
		allButtons.Add ("20", b20);//34
		allButtons.Add ("21", b21);//35
		allButtons.Add ("22", b22);//36
		allButtons.Add ("23", b23);//37
		allButtons.Add ("24", b24);//38
		allButtons.Add ("25", b25);//39
		allButtons.Add ("26", b26);//40
		allButtons.Add ("27", b27);//41
		allButtons.Add ("28", b28);//42
		allButtons.Add ("29", b29);//43
		allButtons.Add ("30", b30);//44
		allButtons.Add ("31", b31);//45
		allButtons.Add ("32", b32);//46
		allButtons.Add ("33", b33);//47
		allButtons.Add ("34", b34);//48
		allButtons.Add ("35", b35);//49
		allButtons.Add ("36", b36);//50
	}
	void Update () {

		if ((int)mt.myCoolTimer < 54 && (int)mt.myCoolTimer > 45) {

			string result= PlayerPrefs.GetString("res_r");
			temp = result;
			if(showWinningIcon){
				OffAll ();
				showWinningIcon = false;
				crown = new GameObject ();
				crown.name = "winning_crown";
				RectTransform rt = crown.AddComponent<RectTransform> ();
				// Parenting to this object before matching the winner's world position keeps the
				// crown in the same UI hierarchy, and SetAsLastSibling then draws it above the
				// other children.
				rt.parent = gameObject.transform;
				Image im = crown.AddComponent<Image> ();
				im.sprite = winImage;
				Button b = crown.AddComponent<Button> ();

				rt.localRotation = Quaternion.identity;
				rt.localScale = new Vector3 (1, 1, 1);
				rt.position = allButtons [result].transform.position;
				rt.SetAsLastSibling ();
				// Clicking the crown destroys it early; showWinningIcon stays false, so the crown
				// is not recreated until the window ends.
				b.onClick.AddListener(() => DestroyCrown());

			}

			timer -= Time.deltaTime;
			if (timer <= 0){
				if (lite == 1) {
					ColorBlock cb = allButtons [result].colors;
					cb.normalColor = new Color32(245, 245, 245, 255);
					allButtons [result].colors = cb;
					lite=0;
					timer = delay;
				}
				else if (lite == 0) {
					ColorBlock cb = allButtons [result].colors;
					cb.normalColor = new Color32(245, 245, 245, 0);
					allButtons [result].colors = cb;
					lite=1;
					timer = delay;
				}
			}
		} else {
			if (!showWinningIcon) {
				DestroyCrown ();
				showWinningIcon = true;
			}
		}
	}
	private void DestroyCrown(){
		Destroy (crown);
	}
}
