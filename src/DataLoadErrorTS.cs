/*
 * Shows the popup panel whenever the referenced TSLast10Data has an empty dataHold string and
 * hides it otherwise. The check runs once at start and then again every frame, so the panel
 * follows later changes to that data.
 */
using UnityEngine;

public class DataLoadErrorTS : MonoBehaviour
{
    public GameObject popupPanel;
    public UnityEngine.UI.InputField LastDataLoadEr;
    public TSLast10Data ts;
    void Start()
    {
        if (ts.dataHold == string.Empty)
        {
            popupPanel.SetActive(true);
        }
        else
        {
            popupPanel.SetActive(false);
        }
    }

    void Update()
    {
        if (ts.dataHold == string.Empty)
        {
            popupPanel.SetActive(true);
        }
        else
        {
            popupPanel.SetActive(false);
        }
    }
}
