using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FTBetButtonHandler : MonoBehaviour, IPointerClickHandler
{
    public int betButtonId;

    private Button b;

    private FTGameControl gameControl;

    private void Awake()
    {
        b = GetComponent<Button>();
        gameControl = FindObjectOfType<FTGameControl>();
    }

    void Start()
    {

    }

    /// <summary>
    /// Handles the raw pointer click so the handler can tell which mouse button was used.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (b.IsInteractable())
        {
            // A right click is passed as true, any other button as false.
            gameControl.LoadOnBet(betButtonId, eventData.button == PointerEventData.InputButton.Right);
        }
    }
}
