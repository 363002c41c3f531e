/*
 * Passes a click on this button to the scene's FTGameControl as a bet using betButtonId, along
 * with whether the right mouse button was used. Clicks are ignored while the button is not
 * interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FTBetButtonHandler : MonoBehaviour, IPointerClickHandler
{
    public int betButtonId;

    private Button button;

    private FTGameControl gameControl;

    private void Awake()
    {
        button = GetComponent<Button>();
        // The lookup happens once, so an active FTGameControl must already be in the scene when
        // Awake runs.
        gameControl = FindObjectOfType<FTGameControl>();
    }

    void Start()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (button.IsInteractable())
        {
            gameControl.LoadOnBet(betButtonId, eventData.button == PointerEventData.InputButton.Right);
        }
    }
}
