/*
 * Lets a key drive the Button on this GameObject, acting only while the button is interactable:
 * pressing the key selects it, and releasing the key sends it a pointer click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KeyPressHandler : MonoBehaviour
{
    public Button button;
    public KeyCode keyCode;

    void Start()
    {
        
    }

    private void Awake()
    {
        // Replaces any button assigned in the Inspector with the Button on this same GameObject.
        button = GetComponent<Button>();
    }

    void Update()
    {
        if (Input.GetKeyDown(keyCode))
        {
            if (button.interactable)
            {
                button.Select();
            }
        }
        else if (Input.GetKeyUp(keyCode))
        {
            if (button.interactable)
            {
                // A new PointerEventData has Left as its button by default, so click handlers that
                // check for a left click, such as BetCoinHandler, accept it.
                ExecuteEvents.Execute(button.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            }
        }
    }
    public void FadeToColor(Color color)
    {
        var graphic = GetComponent<Graphic>();
        // Uses the button's own fadeDuration, ignores time scale and fades alpha too.
        graphic.CrossFadeColor(color, button.colors.fadeDuration, true, true);
    }

    void SpriteState()
    {
    }
}
