using UnityEngine; 
using UnityEngine.UI;

public class TickAudio : MonoBehaviour
{
    AudioSource sound;
    // Start is called before the first frame update
    void Start()
    {
        sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The tick plays while Timer is below 55. The isPlaying checks stop it from restarting
        // every frame.
        if(TSDataManager.Instance.Timer < 55 && sound.isPlaying == false)
        {
            sound.Play();
        }
        else if(TSDataManager.Instance.Timer >= 55 && sound.isPlaying == true)
        {
            sound.Stop();
        }
    }
}
