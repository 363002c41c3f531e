/*
 * Plays the Funtarget clip on this object's AudioSource whenever the timer's whole-second value is
 * above 59 and the source is idle.
 */
using UnityEngine;

public class AudioPlayFT : MonoBehaviour
{

    public AudioSource sound;
    public myTimer mt;

    void PlayAudio()
    {
        
        sound = GetComponent<AudioSource>();
        sound.clip = Resources.Load<AudioClip>("Funtarget");
        sound.Play();
    }
    void Update()
    {
        // The cast truncates, so 59.9 becomes 59 and does not trigger, while 60.0 does.
        if ((int)mt.myCoolTimer > 59 && !sound.isPlaying)
        {
            PlayAudio();
        }

    }
}
