/*
 * Plays the Roulettewheel clip on this object's AudioSource while the timer's truncated value is
 * exactly 59 and the source is idle.
 */
using UnityEngine;

public class AudioPlayR : MonoBehaviour
{

    public AudioSource sound;
    public myTimer mt;

   
    void PlayAudio()
    {
        
        sound = GetComponent<AudioSource>();
        sound.clip = Resources.Load<AudioClip>("Roulettewheel");
        sound.Play();
    }
    void Update()
    {
        // Any value from 59.0 up to just under 60 matches, and the isPlaying check keeps the clip
        // from restarting every frame while it plays.
        if ((int)mt.myCoolTimer == 59 && !sound.isPlaying)
        {
            PlayAudio();
        }
    }
}
