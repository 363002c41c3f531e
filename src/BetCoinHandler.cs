/*
 * Makes a bet coin a selector for a shared bet value. A left click stores the coin's value in
 * TSDataManager.Instance.BetCursorValue. Update polls that value, and while it matches this coin,
 * a coroutine blinks the button between two sprites. When the value changes, the coroutine
 * restores the normal sprite.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BetCoinHandler: MonoBehaviour, IPointerClickHandler
{
    public int betCoinVal;
    Button button;
    Sprite highlightedSprite;
    Sprite normalSprite;
    /// <summary>
    /// Stays false while a blink coroutine runs, so Update never starts a second one; AnimateCoin
    /// sets it back only after it finishes.
    /// </summary>
    bool animate = true;

    private void Awake()
    {
        button = GetComponent<Button>();
        highlightedSprite = Resources.Load<Sprite>("new_titli_bet_icons/coin-selected");
        // Taken before any blinking so the original sprite can be put back.
        normalSprite = button.image.sprite;
    }

    void Update()
    {
        if (animate && betCoinVal == TSDataManager.Instance.BetCursorValue)
        {
            animate = false;
            StartCoroutine(AnimateCoin());
        }
    }

    IEnumerator AnimateCoin()
    {
        bool toggle = true;

        // Checked every 0.25 s, so after another coin is chosen the blinking stops within one
        // interval.
        while (betCoinVal == TSDataManager.Instance.BetCursorValue)
        {
            if (toggle)
            {
                button.image.sprite = highlightedSprite;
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

    void CoinClick()
    {
        TSDataManager.Instance.BetCursorValue = betCoinVal;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left) CoinClick();
    }
}
