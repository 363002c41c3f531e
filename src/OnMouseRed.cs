/*
 * Highlights a fixed group of eighteen bet buttons and shows a payout hint while the pointer is
 * over this component's object, then undoes both when the pointer leaves. The UI event system
 * calls OnPointerEnter and OnPointerExit. Each method reads every button's ColorBlock, changes
 * only its normalColor and writes it back. The two methods differ only in the alpha of that colour
 * and in the message text, so the buttons' resting look switches between opaque and transparent
 * while their highlighted, pressed and disabled colours stay as set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms.Impl;


/// <summary>
/// Pointer enter and exit arrive only when the scene has an EventSystem and a raycaster that can
/// hit this object's graphic.
/// </summary>
public class OnMouseRed : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Hint line for the player: it is filled on enter and emptied on exit, so any text it held
    /// before hovering is not restored.
    /// </summary>
    public InputField Message;
    /// <summary>
    /// All eighteen buttons must be assigned in the Inspector, because both methods use every one
    /// without a null check. The split across two declarations has no effect, since both methods
    /// treat every button alike.
    /// </summary>
    public Button btn1, btn27, btn25, btn12, btn19, btn18, btn21, btn16, btn23, btn14;
    public Button btn9, btn30, btn7, btn32, btn5, btn34, btn3, btn36;

    public void OnPointerEnter(PointerEventData eventData)
    {
        Message.text = "This is Red bet Winpoints = bet x 2";
        // ColorBlock is a struct, so each local is a copy, and editing it changes nothing until it
        // is assigned back to the button further down.
        ColorBlock cb = btn1.colors;
        ColorBlock cb1 = btn27.colors;
        ColorBlock cb2 = btn25.colors;
        ColorBlock cb3 = btn12.colors;
        ColorBlock cb4 = btn19.colors;
        ColorBlock cb5 = btn18.colors;
        ColorBlock cb6 = btn21.colors;
        ColorBlock cb7 = btn16.colors;
        ColorBlock cb8 = btn23.colors;
        ColorBlock cb9 = btn14.colors;
        ColorBlock cb10 = btn9.colors;
        ColorBlock cb11 = btn30.colors;
        ColorBlock cb12 = btn7.colors;
        ColorBlock cb13 = btn32.colors;
        ColorBlock cb14 = btn5.colors;
        ColorBlock cb15 = btn34.colors;
        ColorBlock cb16 = btn3.colors;
        ColorBlock cb17 = btn36.colors;

        // Every button gets the same colour, with each RGB channel at 0xF5 and alpha 255, which
        // makes the normal state fully opaque.
        cb.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb1.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb2.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb3.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb4.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb5.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb6.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb7.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb8.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb9.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb10.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb11.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb12.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb13.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb14.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb15.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb16.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);
        cb17.normalColor = new Color32(0xF5, 0xF5, 0xF5, 255);

        // Writing the block back is what applies the new colour; the order of the buttons here
        // does not matter.
        btn1.colors = cb;
        btn27.colors = cb1;
        btn25.colors = cb2;
        btn12.colors = cb3;
        btn19.colors = cb4;
        btn18.colors = cb5;
        btn21.colors = cb6;
        btn16.colors = cb7;
        btn23.colors = cb8;
        btn14.colors = cb9;

        btn9.colors = cb10;
        btn30.colors = cb11;
        btn7.colors = cb12;
        btn32.colors = cb13;
        btn5.colors = cb14;
        btn34.colors = cb15;
        btn3.colors = cb16;
        btn36.colors = cb17;

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Clearing to an empty string rather than null keeps the field's text defined for any code
        // that reads it.
        Message.text = string.Empty;
        ColorBlock cb = btn1.colors;
        ColorBlock cb1 = btn27.colors;
        ColorBlock cb2 = btn25.colors;
        ColorBlock cb3 = btn12.colors;
        ColorBlock cb4 = btn19.colors;
        ColorBlock cb5 = btn18.colors;
        ColorBlock cb6 = btn21.colors;
        ColorBlock cb7 = btn16.colors;
        ColorBlock cb8 = btn23.colors;
        ColorBlock cb9 = btn14.colors;
        ColorBlock cb10 = btn9.colors;
        ColorBlock cb11 = btn30.colors;
        ColorBlock cb12 = btn7.colors;
        ColorBlock cb13 = btn32.colors;
        ColorBlock cb14 = btn5.colors;
        ColorBlock cb15 = btn34.colors;
        ColorBlock cb16 = btn3.colors;
        ColorBlock cb17 = btn36.colors;

        // Same RGB as on enter, but alpha 0. With a colour-tint transition this hides the button
        // graphic in its normal state. This assumes the buttons should rest transparent: whatever
        // normal colour they had in the Inspector is replaced on the first exit.
        cb.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb1.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb2.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb3.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb4.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb5.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb6.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb7.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb8.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb9.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb10.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb11.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb12.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb13.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb14.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb15.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb16.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);
        cb17.normalColor = new Color32(0xF5, 0xF5, 0xF5, 0);

        btn1.colors = cb;
        btn27.colors = cb1;
        btn25.colors = cb2;
        btn12.colors = cb3;
        btn19.colors = cb4;
        btn18.colors = cb5;
        btn21.colors = cb6;
        btn16.colors = cb7;
        btn23.colors = cb8;
        btn14.colors = cb9;

        btn9.colors = cb10;
        btn30.colors = cb11;
        btn7.colors = cb12;
        btn32.colors = cb13;
        btn5.colors = cb14;
        btn34.colors = cb15;
        btn3.colors = cb16;
        btn36.colors = cb17;

    }

}
