using UnityEngine;
using UnityEngine.UI;

public class OnHover4 : MonoBehaviour {
    public Button b1;
    public Button b2;
    public Button b3;
    public Button b4;
    // Use this for initialization
    void Start () {
		
	}
	
	/// <summary>
	/// Every field is reassigned to this object's own Button, so only its image turns opaque black.
	/// </summary>
	void OnMouseEnter () {
        b1 = GetComponent<Button>();
        b1.image.color = new Color(0, 0, 0, 1);

        b2 = GetComponent<Button>();
        b2.image.color = new Color(0, 0, 0, 1);

        b3 = GetComponent<Button>();
        b3.image.color = new Color(0, 0, 0, 1);

        b4 = GetComponent<Button>();
        b4.image.color = new Color(0,0,0,1);
    }
}
