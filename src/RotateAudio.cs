/*
 * Plays the attached AudioSource once the shared timer reaches 59 and stops it when the timer
 * falls below 55. Between those values it is left as it is.
 */
using UnityEngine;

public class RotateAudio : MonoBehaviour
{
    private AudioSource sound;
    // Start is called before the first frame update
    void Start()
    {
        sound=GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(TSDataManager.Instance.Timer<55 && sound.isPlaying){
            sound.Stop();
        }
        else if(TSDataManager.Instance.Timer>=59 && !sound.isPlaying){
            sound.Play();
        }
    }
}
