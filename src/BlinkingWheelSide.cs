/*
 * Alternates this SpriteRenderer between star1 and star2 every 0.25 seconds while the RGameControl
 * timer is at most 54, and leaves it unchanged above that.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkingWheelSide : MonoBehaviour
{
    public Sprite star1;
    public Sprite star2;
    public RGameControl rgc;
    private float timer = 0.25f;
    private float delay = 0.25f;

    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sprite = star1;
    }

    // Update is called once per frame
    public void Update()
    {
        // The cut-off is 54 here, so a timer value of 54.5 stops the blinking and leaves the
        // current sprite showing.
        if (rgc.mt.myCoolTimer <= 54)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                // A sprite that is neither star1 nor star2 is never replaced, and timer then keeps
                // falling below zero without a reset.
                if (this.gameObject.GetComponent<SpriteRenderer>().sprite == star1)
                {
                    this.gameObject.GetComponent<SpriteRenderer>().sprite = star2;
                    timer = delay;
                }
                else if (this.gameObject.GetComponent<SpriteRenderer>().sprite == star2)
                {
                    this.gameObject.GetComponent<SpriteRenderer>().sprite = star1;
                    timer = delay;
                }
            }
        }
    }
}
