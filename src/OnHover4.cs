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
	/// The images of the four assigned buttons turn opaque black.
	/// </summary>
	void OnMouseEnter () {
        b1.image.color = new Color(0, 0, 0, 1);

        b2.image.color = new Color(0, 0, 0, 1);

        b3.image.color = new Color(0, 0, 0, 1);

        b4.image.color = new Color(0,0,0,1);
    }
}
