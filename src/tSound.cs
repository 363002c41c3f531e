/*
 * Loops the "GKISoundTimer" clip from Resources at half volume while myTimer's second is below 55.
 * It stops the clip at second 59 and leaves it unchanged from 55 to 58.
 */
using UnityEngine;

public class tSound : MonoBehaviour {
    public AudioSource tSound1;
    public myTimer mt;

    void TimerAudio()
    {
        // The field is replaced with this GameObject's AudioSource. Start reads tSound1 before
        // that, so the Inspector reference must already be set.
        tSound1 = gameObject.GetComponent<AudioSource> ();
		tSound1.clip = Resources.Load<AudioClip>("GKISoundTimer");
		tSound1.volume = 0.5f;
		tSound1.Play();
		tSound1.loop = true;
    }

    public void Start()
    {
        if(!tSound1.isPlaying)
        {
            TimerAudio();
        }
    }
    public void Update()
    {
        if ((int)mt.myCoolTimer < 55)
        {
            if (!tSound1.isPlaying)
            {
                TimerAudio();
            }
        }
        else if((int)mt.myCoolTimer == 59)
        {
            if (tSound1.isPlaying)
            {
                tSound1.Stop();
            }
        }
    }
}
