/*
 * Alternates the attached SpriteRenderer between star1 and star2 every quarter second. Update
 * starts one coroutine step at a time, guarded by blinkDone, which the coroutine sets again after
 * its wait. With timerControl on, steps start only while the shared TSDataManager timer is 55 or
 * below; with it off, they start every time one finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blinking : MonoBehaviour
{
    public Sprite star1;
    public Sprite star2;
    public bool timerControl;
    bool toggle = false;
    bool blinkDone = false;
    float timer = 0.25f;
    float delay = 0.25f;

    // Start is called before the first frame update
    void Start()
    {
        blinkDone = true;
        gameObject.GetComponent<SpriteRenderer>().sprite = star1;
    }

    // Update is called once per frame
    public void Update()
    {

        if((timerControl && TSDataManager.Instance.Timer <= 55) || (!timerControl)){

        if (blinkDone)
        {
            blinkDone = false;
            StartCoroutine(blinking());
        }
        }
    }




    IEnumerator blinking()
    {
        // Because toggle starts false, the first step shows star1 again, and the swap to star2
        // comes on the second step.
        if (toggle)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = star2;
            toggle = false;
        }
        else if (!toggle)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = star1;
            toggle = true;
        }

       
        yield return new WaitForSeconds(0.25f);
        blinkDone = true;


    }
}
