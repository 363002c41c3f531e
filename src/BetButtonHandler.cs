/*
 * Turns pointer clicks on a UI button into bets or bet clears on the scene's game controller, and
 * blinks the button while the shared data manager marks it as the winning result. Awake caches the
 * Button and controller that both paths use. Update starts at most one blink coroutine at a time,
 * guarded by the animate flag, which the coroutine re-arms when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BetButtonHandler : MonoBehaviour, IPointerClickHandler
{
    public int betButtonId;

    Button button;

    NewTitliGameControl gameControl;

    // Use this for initialization
    void Awake()
    {
        button = GetComponent<Button>();
        gameControl = FindObjectOfType<NewTitliGameControl>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (button.IsInteractable())
        {
            // Right click clears this button's bet; left click bets cursor value times multiplier,
            // e.g. 10 × 2 bets 20; other buttons do nothing.
            if (eventData.button == PointerEventData.InputButton.Right)
                gameControl.BetClearClick(betButtonId);
            else if (eventData.button == PointerEventData.InputButton.Left)
                gameControl.BetClick(betButtonId, TSDataManager.Instance.BetCursorValue * TSDataManager.Instance.TrashMultiplier);

        }

    }

    bool animate = true;

    private void Update()
    {
        if (animate && TSDataManager.Instance.AnimateWinner && betButtonId == TSDataManager.Instance.GameResult)
        {
            Debug.Log("Blinking Result : " + TSDataManager.Instance.GameResult);
            animate = false;
            StartCoroutine(AnimateWinner());
        }

    }

    IEnumerator AnimateWinner()
    {
        bool toggle = true;
        Sprite normalSprite = button.image.sprite;
        // Swaps between highlighted and original sprite every 0.25 s, then restores the original
        // once the flag drops or the result changes.
        while (TSDataManager.Instance.AnimateWinner && betButtonId == TSDataManager.Instance.GameResult)
        {
            if (toggle)
            {
                button.image.sprite = button.spriteState.highlightedSprite;
                toggle = false;
            }
            else if (!toggle)
            {
                button.image.sprite = normalSprite;
                toggle = true;
            }

            yield return new WaitForSeconds(0.25f);
        }

        button.image.sprite = normalSprite;
        animate = true;
    }

}
