/*
 * Flashes a UI Image between star1 and star2 every 0.3 seconds while the FTGameControl timer is
 * between 11 and 15 inclusive, and sets it to star1 on every frame outside that range.
 */
using UnityEngine;
using UnityEngine.UI;

public class blink : MonoBehaviour
{
    public Sprite star1;
    public Sprite star2;
    public FTGameControl ftgc;
    private float timer = 0.3f;
    private float delay = 0.3f;

    // Start is called before the first frame update
    void Start()
    {
       this.gameObject.GetComponent<Image>().sprite = star1;
    }

    // Update is called once per frame
    public void Update()
    {
        if(ftgc.mt.myCoolTimer <= 15 && ftgc.mt.myCoolTimer >= 11)
        {
            // For example, a 0.02-second frame leaves 0.28, so about 15 frames at 50 fps pass
            // before a flip.
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                if (this.gameObject.GetComponent<Image>().sprite == star1)
                {
                    this.gameObject.GetComponent<Image>().sprite = star2;
                    timer = delay;
                    return;
                }
                else if (this.gameObject.GetComponent<Image>().sprite == star2)
                {
                    this.gameObject.GetComponent<Image>().sprite = star1;
                    timer = delay;
                    return;
                }
            }
        }
        else
        {
            // Only the sprite is reset outside the window, so timer keeps whatever was left and
            // the next window's first flip can come before 0.3 seconds.
            this.gameObject.GetComponent<Image>().sprite = star1;
        }
        
    }

}
