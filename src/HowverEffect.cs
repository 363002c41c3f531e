/*
 * Swaps the Image used by the roulette button between menu and menu1 as the pointer enters and
 * leaves this object's collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowverEffect : MonoBehaviour
{
    public Image menu;
    public Image menu1;
    public Button roulette;

    public void OnMouseEnter()
    {
        roulette.image = menu;
    }

    public void OnMouseExit()
    {
        roulette.image = menu1;
    }
}
