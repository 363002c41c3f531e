/*
 * Ten hover handlers light up a fixed pair of buttons held by a shared OnMouseAll and show a
 * split-bet hint in an input field. Unity's EventSystem calls OnPointerEnter when the pointer
 * moves onto the element carrying the handler and OnPointerExit when it leaves. Enter writes the
 * message and makes both buttons' normal color an opaque light grey. Exit empties the message and
 * makes that same color fully transparent. The classes differ only in which two buttons they
 * touch, and several pairs share a button, so neighbouring handlers write to the same Button.
 */
using UnityEngine; 
using UnityEngine.UI; 
using UnityEngine.EventSystems;



/// <summary>
/// Pairs btn3 with btn6; like every class here, it only receives pointer callbacks if the scene has
/// an EventSystem and the element can be hit by a raycast.
/// </summary>
public class OnMouseBtn21 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Shared button registry, assigned in the Inspector; every callback reads buttons through it
    /// without a null check.
    /// </summary>
    public OnMouseAll oma;
    /// <summary>
    /// Exit overwrites whatever this field holds with an empty string, not only the text that enter
    /// wrote.
    /// </summary>
    public InputField Message;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Split bet Winpoints = bet x 18";
        // Button.colors returns a ColorBlock struct, so the block is copied, edited and assigned
        // back at the end; editing the copy alone would leave the button unchanged.
        var kolory1 = oma.btn3.colors;
        var kolory2 = oma.btn6.colors;


        // Color32 channels are bytes, so alpha 255 is fully opaque; only normalColor changes,
        // while highlighted, pressed and disabled colors keep their values.
        kolory1.normalColor = new Color32(245, 245, 245, 255);
        kolory2.normalColor = new Color32(245, 245, 245, 255);
        oma.btn3.colors = kolory1;
        oma.btn6.colors = kolory2;
    }
    /// <summary>
    /// No earlier color is saved, so exit always writes the transparent color, whatever the buttons
    /// showed before enter.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        Message.text = string.Empty;

        var kolory1 = oma.btn3.colors;
        var kolory2 = oma.btn6.colors;
        // Alpha 0 makes the normal tint invisible while RGB stays 245, so enter and exit differ
        // only in visibility.
        kolory1.normalColor = new Color32(245, 245, 245, 0);
        kolory2.normalColor = new Color32(245, 245, 245, 0);
        oma.btn3.colors = kolory1;
        oma.btn6.colors = kolory2;
    }
}
/// <summary>
/// Pairs btn30 with btn33; OnMouseBtn211 also writes btn33, so whichever of the two handlers runs
/// last decides that button's color.
/// </summary>
public class OnMouseBtn210 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public InputField Message;
    public OnMouseAll oma;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Split bet Winpoints = bet x 18";
        var kolory1 = oma.btn30.colors;
        var kolory2 = oma.btn33.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 255);
        kolory2.normalColor = new Color32(245, 245, 245, 255);
        oma.btn30.colors = kolory1;
        oma.btn33.colors = kolory2;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Message.text = string.Empty;

        var kolory1 = oma.btn30.colors;
        var kolory2 = oma.btn33.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 0);
        kolory2.normalColor = new Color32(245, 245, 245, 0);
        oma.btn30.colors = kolory1;
        oma.btn33.colors = kolory2;
    }
}
/// <summary>
/// Pairs btn33 with btn36.
/// </summary>
public class OnMouseBtn211 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public InputField Message;
    public OnMouseAll oma;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Split bet Winpoints = bet x 18";
        
        var kolory1 = oma.btn33.colors;
        var kolory2 = oma.btn36.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 255);
        kolory2.normalColor = new Color32(245, 245, 245, 255);
        oma.btn33.colors = kolory1;
        oma.btn36.colors = kolory2;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Message.text = string.Empty;

        var kolory1 = oma.btn33.colors;
        var kolory2 = oma.btn36.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 0);
        kolory2.normalColor = new Color32(245, 245, 245, 0);
        oma.btn33.colors = kolory1;
        oma.btn36.colors = kolory2;

    }
}

/// <summary>
/// Pairs btn2 with btn5; OnMouseBtn213 also writes btn5.
/// </summary>
public class OnMouseBtn212 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public InputField Message;
    public OnMouseAll oma;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Split bet Winpoints = bet x 18";

        var kolory1 = oma.btn2.colors;
        var kolory2 = oma.btn5.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 255);
        kolory2.normalColor = new Color32(245, 245, 245, 255);
        oma.btn2.colors = kolory1;
        oma.btn5.colors = kolory2;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Message.text = string.Empty;
        var kolory1 = oma.btn2.colors;
        var kolory2 = oma.btn5.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 0);
        kolory2.normalColor = new Color32(245, 245, 245, 0);
        oma.btn2.colors = kolory1;
        oma.btn5.colors = kolory2;
    }
}
/// <summary>
/// Pairs btn5 with btn8; OnMouseBtn214 also writes btn8.
/// </summary>
public class OnMouseBtn213 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public InputField Message;
    public OnMouseAll oma;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Split bet Winpoints = bet x 18";

        var kolory1 = oma.btn5.colors;
        var kolory2 = oma.btn8.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 255);
        kolory2.normalColor = new Color32(245, 245, 245, 255);
        oma.btn5.colors = kolory1;
        oma.btn8.colors = kolory2;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Message.text = string.Empty;

        var kolory1 = oma.btn5.colors;
        var kolory2 = oma.btn8.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 0);
        kolory2.normalColor = new Color32(245, 245, 245, 0);
        oma.btn5.colors = kolory1;
        oma.btn8.colors = kolory2;
    }
}
/// <summary>
/// Pairs btn11 with btn8, naming the higher button first; the order has no effect because the two
/// writes target different buttons.
/// </summary>
public class OnMouseBtn214 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public InputField Message;
    public OnMouseAll oma;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Split bet Winpoints = bet x 18";

        var kolory1 = oma.btn11.colors;
        var kolory2 = oma.btn8.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 255);
        kolory2.normalColor = new Color32(245, 245, 245, 255);
        oma.btn11.colors = kolory1;
        oma.btn8.colors = kolory2;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Message.text = string.Empty;

        var kolory1 = oma.btn11.colors;
        var kolory2 = oma.btn8.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 0);
        kolory2.normalColor = new Color32(245, 245, 245, 0);
        oma.btn11.colors = kolory1;
        oma.btn8.colors = kolory2;
    }
}
/// <summary>
/// Pairs btn11 with btn14, sharing btn11 with OnMouseBtn214 and btn14 with OnMouseBtn216.
/// </summary>
public class OnMouseBtn215 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public InputField Message;
    public OnMouseAll oma;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Split bet Winpoints = bet x 18";

        var kolory1 = oma.btn11.colors;
        var kolory2 = oma.btn14.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 255);
        kolory2.normalColor = new Color32(245, 245, 245, 255);
        oma.btn11.colors = kolory1;
        oma.btn14.colors = kolory2;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Message.text = string.Empty;

        var kolory1 = oma.btn11.colors;
        var kolory2 = oma.btn14.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 0);
        kolory2.normalColor = new Color32(245, 245, 245, 0);
        oma.btn11.colors = kolory1;
        oma.btn14.colors = kolory2;
    }
}
/// <summary>
/// Pairs btn17 with btn14.
/// </summary>
public class OnMouseBtn216 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public InputField Message;
    public OnMouseAll oma;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Split bet Winpoints = bet x 18";

        var kolory1 = oma.btn17.colors;
        var kolory2 = oma.btn14.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 255);
        kolory2.normalColor = new Color32(245, 245, 245, 255);
        oma.btn17.colors = kolory1;
        oma.btn14.colors = kolory2;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Message.text = string.Empty;

        var kolory1 = oma.btn17.colors;
        var kolory2 = oma.btn14.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 0);
        kolory2.normalColor = new Color32(245, 245, 245, 0);
        oma.btn17.colors = kolory1;
        oma.btn14.colors = kolory2;
    }
}
/// <summary>
/// Pairs btn17 with btn20, sharing btn17 with OnMouseBtn216.
/// </summary>
public class OnMouseBtn217 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public InputField Message;
    public OnMouseAll oma;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Split bet Winpoints = bet x 18";

        var kolory1 = oma.btn17.colors;
        var kolory2 = oma.btn20.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 255);
        kolory2.normalColor = new Color32(245, 245, 245, 255);
        oma.btn17.colors = kolory1;
        oma.btn20.colors = kolory2;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Message.text = string.Empty;

        var kolory1 = oma.btn17.colors;
        var kolory2 = oma.btn20.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 0);
        kolory2.normalColor = new Color32(245, 245, 245, 0);
        oma.btn17.colors = kolory1;
        oma.btn20.colors = kolory2;
    }
}
/// <summary>
/// Pairs btn23 with btn20; all ten classes write the same message, so the text does not show which
/// pair is hovered.
/// </summary>
public class OnMouseBtn218 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public InputField Message;
    public OnMouseAll oma;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Split bet Winpoints = bet x 18";

        var kolory1 = oma.btn23.colors;
        var kolory2 = oma.btn20.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 255);
        kolory2.normalColor = new Color32(245, 245, 245, 255);
        oma.btn23.colors = kolory1;
        oma.btn20.colors = kolory2;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Message.text = string.Empty;

        var kolory1 = oma.btn23.colors;
        var kolory2 = oma.btn20.colors;
        kolory1.normalColor = new Color32(245, 245, 245, 0);
        kolory2.normalColor = new Color32(245, 245, 245, 0);
        oma.btn23.colors = kolory1;
        oma.btn20.colors = kolory2;
    }
}
