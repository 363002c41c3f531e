/*
 * Makes this object's sprite cycle through seven colors, one every half second, while the shared
 * TSDataManager timer reads 54 or less. When the timer rises above 54, it leaves the sprite on the
 * last color.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class ArrowBlink : MonoBehaviour
{
	/// <summary>
	/// Update checks this flag, so only one Blinking coroutine runs at a time. Update sets it false
	/// before starting the coroutine, and Blinking sets it true again only after the timer passes
	/// 54.
	/// </summary>
	bool blinkDone = true;
	
	void Update ()
	{
		if (blinkDone && TSDataManager.Instance.Timer <= 54) {
			blinkDone = false;
			StartCoroutine (Blinking ());	
		}
	}
	Color[] colors = new Color[] {
		
		#region colors
		new Color (148.0f / 255, 0.0f / 255, 211.0f / 255, 1.0f), //violet
		new Color (75.0f / 255, 0.0f / 255, 130.0f / 255, 1.0f), //indigo
		new Color (0.0f / 255, 0.0f / 255, 255.0f / 255, 1.0f), //blue
		new Color (0.0f / 255, 255.0f / 255, 0.0f / 255, 1.0f), //green
		new Color (255.0f / 255, 255.0f / 255, 0.0f / 255, 1.0f), //yellow
		new Color (255.0f / 255, 127.0f / 255, 0.0f / 255, 1.0f), //orange
		new Color (255.0f / 255, 0.0f / 255, 0.0f / 255, 1.0f), //red
		#endregion
	};
	
	IEnumerator Blinking ()
	{
		
		int i = 0;
		while (TSDataManager.Instance.Timer <= 54) {
			// 7 is the length of colors, so the index wraps 0..6 and back to 0.
			if (i == 7) {
				i = 0;
			}
			gameObject.GetComponent<SpriteRenderer> ().color = colors [i];
			i++;
			yield return new WaitForSeconds (.5f);
		}
		gameObject.GetComponent<SpriteRenderer> ().color = colors [6];
		blinkDone = true;
	}
	
}
