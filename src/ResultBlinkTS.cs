/*
 * Blinks the button for the result stored under res_ts by swapping its override sprite between its
 * dn and an pair every delay seconds. Each frame, Update reads that string from PlayerPrefs and
 * acts only while the integer part of mt.myCoolTimer is 11 to 53. Results "0" to "11" select b0 to
 * b11, and any other string leaves every button as it is. One countdown, timer, serves all twelve
 * branches and is reset only when a swap happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultBlinkTS : MonoBehaviour {

	public Sprite dn0;
	public Sprite dn1;
	public Sprite dn2;
	public Sprite dn3;
	public Sprite dn4;
	public Sprite dn5;
	public Sprite dn6;
	public Sprite dn7;
	public Sprite dn8;
	public Sprite dn9;
	public Sprite dn10;
	public Sprite dn11;

	public Sprite an0;
	public Sprite an1;
	public Sprite an2;
	public Sprite an3;
	public Sprite an4;
	public Sprite an5;
	public Sprite an6;
	public Sprite an7;
	public Sprite an8;
	public Sprite an9;
	public Sprite an10;
	public Sprite an11;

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

	public myTimer mt;

	/// <summary>
	/// Seconds between swaps; at 0.25, each dn-to-an-to-dn cycle of the winning button takes half a
	/// second.
	/// </summary>
	public float delay=0.25f;
	/// <summary>
	/// Remaining time before the next swap; it falls by Time.deltaTime only in frames where the
	/// result matches one of the twelve branches.
	/// </summary>
	public float timer=0.25f;
	// Update is called once per frame
	public void Update () {
		// Truncation decides the edges: 53.99 becomes 53 and passes, while 54.0 or 10.99 fail.
		if ((int)mt.myCoolTimer < 54 && (int)mt.myCoolTimer > 10) {
			// The value is compared as text, so "01" or " 1" matches no branch.
			string result= PlayerPrefs.GetString("res_ts");

			if(result == "0"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					// A swap needs the button to show exactly dn0 or an0. If another sprite is
					// set, the timer is not reset and keeps dropping below zero, so the swap
					// happens on the first frame the sprite matches again.
					if (b0.image.overrideSprite == dn0) {
						b0.image.overrideSprite = an0;
						timer = delay;
					}
					else if (b0.image.overrideSprite == an0) {
						b0.image.overrideSprite = dn0;
						timer = delay;
					}
				}
			}
			else if(result == "1"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b1.image.overrideSprite == dn1) {
						b1.image.overrideSprite = an1;
						timer = delay;
					}
					else if (b1.image.overrideSprite == an1) {
						b1.image.overrideSprite = dn1;
						timer = delay;
					}
				}

			}
			else if(result == "2"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b2.image.overrideSprite == dn2) {
						b2.image.overrideSprite = an2;
						timer = delay;
					}
					else if (b2.image.overrideSprite == an2) {
						b2.image.overrideSprite = dn2;
						timer = delay;
					}
				}
			}
			else if(result == "3"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b3.image.overrideSprite == dn3) {
						b3.image.overrideSprite = an3;
						timer = delay;
					}
					else if (b3.image.overrideSprite == an3) {
						b3.image.overrideSprite = dn3;
						timer = delay;
					}
				}

			}
			else if(result == "4"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b4.image.overrideSprite == dn4) {
						b4.image.overrideSprite = an4;
						timer = delay;
					}
					else if (b4.image.overrideSprite == an4) {
						b4.image.overrideSprite = dn4;
						timer = delay;
					}
				}

			}
			else if(result == "5"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b5.image.overrideSprite == dn5) {
						b5.image.overrideSprite = an5;
						timer = delay;
					}
					else if (b5.image.overrideSprite == an5) {
						b5.image.overrideSprite = dn5;
						timer = delay;
					}
				}
			}
			else if(result == "6"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b6.image.overrideSprite == dn6) {
						b6.image.overrideSprite = an6;
						timer = delay;
					}
					else if (b6.image.overrideSprite == an6) {
						b6.image.overrideSprite = dn6;
						timer = delay;
					}
				}
			}
			else if(result == "7"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b7.image.overrideSprite == dn7) {
						b7.image.overrideSprite = an7;
						timer = delay;
					}
					else if (b7.image.overrideSprite == an7) {
						b7.image.overrideSprite = dn7;
						timer = delay;
					}
				}

			}
			else if(result == "8"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b8.image.overrideSprite == dn8) {
						b8.image.overrideSprite = an8;
						timer = delay;
					}
					else if (b8.image.overrideSprite == an8) {
						b8.image.overrideSprite = dn8;
						timer = delay;
					}
				}

			}
			else if(result == "9"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b9.image.overrideSprite == dn9) {
						b9.image.overrideSprite = an9;
						timer = delay;
					}
					else if (b9.image.overrideSprite == an9) {
						b9.image.overrideSprite = dn9;
						timer = delay;
					}
				}

			}
			else if(result == "10"){
				// The two-digit results follow the same pattern; a result that changes mid-window
				// leaves the old button on its last sprite and hands the leftover countdown to the
				// new one.
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b10.image.overrideSprite == dn10) {
						b10.image.overrideSprite = an10;
						timer = delay;
					}
					else if (b10.image.overrideSprite == an10) {
						b10.image.overrideSprite = dn10;
						timer = delay;
					}
				}
			}

			else if(result == "11"){
				timer -= Time.deltaTime;
				if (timer <= 0) {
					if (b11.image.overrideSprite == dn11) {
						b11.image.overrideSprite = an11;
						timer = delay;
					}
					else if (b11.image.overrideSprite == an11) {
						b11.image.overrideSprite = dn11;
						timer = delay;
					}
				}
			}
		}
	}
}
