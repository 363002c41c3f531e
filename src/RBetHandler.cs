/*
 * Turns presses on one bet button into bets on the scene's RGameControl. A press places one bet,
 * and holding for more than half a second adds a repeating bet every 0.1 seconds until release.
 * The pointer handlers only record state, and Update acts on it each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System;


public class RBetHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool _pressed;
    private RGameControl gameControl;
    private Button button;
    private string betKey;
    private DateTime timeStarted;
    private bool longPress = false;
    private bool executedOnce = false;
    private bool rightClick;

    private void Awake()
    {
        button = this.GetComponent<Button>();
        betKey = button.name;
        // Names starting with "B" keep the text after that letter and gain a "c" suffix, so "B3"
        // becomes "3c". Every name is then lowercased.
        if (betKey.StartsWith("B")){
            betKey = betKey.Split('B')[1];
            betKey = betKey + 'c';
        }
        betKey = betKey.ToLower();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Records which mouse button started the press and passes it to every bet placed while it
        // is held.
        rightClick = eventData.button == PointerEventData.InputButton.Right;
        timeStarted = DateTime.Now;
        _pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _pressed = false;
        executedOnce = false;
        longPress = false;
    }

    void Update()
    {
        // IsInteractable also honours parent CanvasGroups, so a blocked button places no bets
        // while held.
        if (_pressed && button.IsInteractable())
        {
            if (!longPress)
            {
                // Before the threshold, only the single bet below runs, on the first frame of the
                // press. A hold of one second therefore gives that bet plus about five repeats.
                if ((DateTime.Now - timeStarted).TotalMilliseconds > 500)
                {
                    longPress = true;
                    gameControl.contBetClick.Play();
                    StartCoroutine(ContinuousBet());
                    return;
                }
            }

            if (!executedOnce)
            {
                gameControl.betClick.Play();
                gameControl.LoadOnBet(betKey, rightClick);    
                executedOnce = true;
            }
        }
    }

    void Start()
    {
        // Taken from the scene, so an RGameControl must exist before any press, or Update throws.
        gameControl = FindObjectOfType<RGameControl>();
    }

    private IEnumerator ContinuousBet(){
        // The loop ends on release, because OnPointerUp clears both flags, or as soon as the
        // button stops being interactable.
        while(longPress && _pressed && button.interactable){
            gameControl.LoadOnBet(betKey, rightClick);
            yield return new WaitForSeconds(0.1f);
        }
        // The looping bet sound is stopped only here, once repeating ends.
        gameControl.contBetClick.Stop();
    }
}
