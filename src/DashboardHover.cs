/*
 * Swaps the attached button's image override sprite to star1 when the pointer enters and back to
 * star2 when it leaves.
 */
using UnityEngine.UI;
using UnityEngine;

public class DashboardHover : MonoBehaviour
{

    public Sprite star1, star2;
    public Button b;

    public void OnMouseEnter()
    {
        GetComponent<Button>().image.overrideSprite = star1;
    }


    public void OnMouseExit()
    {
        GetComponent<Button>().image.overrideSprite = star2;
    }

}
