/*
 * Flashes a UI Image between star1 and star2 every half second while the RGameControl timer is
 * between 11 and 15 inclusive, and holds it on star1 at any other time.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkR : MonoBehaviour
{
    public Sprite star1;
    public Sprite star2;
    public RGameControl rgc;
    /// <summary>
    /// Counts down by frame time, and the sprite flips when it reaches zero.
    /// </summary>
    private float timer = 0.5f;
    private float delay = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.GetComponent<Image>().sprite = star1;
    }

    // Update is called once per frame
    public void Update()
    {
        if (rgc.mt.myCoolTimer <= 15 && rgc.mt.myCoolTimer >= 11)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                // Both sprites are tested, so if the Image shows some other sprite, nothing flips
                // and timer stays at or below zero.
                if (this.gameObject.GetComponent<Image>().sprite == star1)
                {
                    this.gameObject.GetComponent<Image>().sprite = star2;
                    timer = delay;
                }
                else if (this.gameObject.GetComponent<Image>().sprite == star2)
                {
                    this.gameObject.GetComponent<Image>().sprite = star1;
                    timer = delay;
                }
            }
        }
        else
        {
            // Outside the window only the sprite is reset and timer is not, so the first flip of
            // the next window can come sooner than 0.5 seconds.
            if(this.gameObject.GetComponent<Image>().sprite != star1)
            {
            this.gameObject.GetComponent<Image>().sprite = star1;
            }
        }

    }
}
