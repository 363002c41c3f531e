/*
 * Makes the attached button a toggle for the shared TSDataManager.TrashMultiplier. A left click
 * switches between -1 with a red tint and 1 with a white tint. NewTitliGameControl also calls
 * DefaultState after every result display, so each round starts at 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpecifiBetCancel : MonoBehaviour, IPointerClickHandler
{
    Button trashBtn;


    void Awake()
    {
        trashBtn = gameObject.GetComponent<Button>();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            if (TSDataManager.Instance.TrashMultiplier == -1)
            {
                DefaultState();
            }
            else
            {
                Select();
            }
        }
    }




    void Select()
    {
        TSDataManager.Instance.TrashMultiplier = -1;
        // ColorBlock is a struct, so the copy is edited and then assigned back for the new tint to
        // take effect.
        var colors = trashBtn.colors;
        colors.normalColor = new Color32(255, 0, 0, 255);
        colors.highlightedColor = new Color32(255, 0, 0, 255);
        trashBtn.colors = colors;
    }


    public void DefaultState()
    {
        TSDataManager.Instance.TrashMultiplier = 1;
        var colors = trashBtn.colors;
        colors.normalColor = new Color32(255, 255, 255, 255);
        colors.highlightedColor = new Color32(255, 255, 255, 255);
        trashBtn.colors = colors;
    }
}
