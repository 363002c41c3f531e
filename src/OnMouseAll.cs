/*
 * Holds fifty Inspector-assigned Button references in one component, so hover handlers such as
 * OnMouseBtn21 can reach and recolor any of them through a single shared field.
 */
using UnityEngine; 
using UnityEngine.UI;

public class OnMouseAll : MonoBehaviour
{

    /// <summary>
    /// Each field stays null until set in the Inspector; the shown handlers use btn2, btn3, btn5,
    /// btn6, btn8, btn11, btn14, btn17, btn20, btn23, btn30, btn33 and btn36 without checking.
    /// </summary>
    public Button btn00;
    public Button btn0;
    public Button btn1;
    public Button btn2;
    public Button btn3;
    public Button btn4;
    public Button btn5;
    public Button btn6;
    public Button btn7;
    public Button btn8;
    public Button btn9;
    public Button btn10;
    public Button btn11;
    public Button btn12;
    public Button btn13;
    public Button btn14;
    public Button btn15;
    public Button btn16;
    public Button btn17;
    public Button btn18;
    public Button btn19;
    public Button btn20;
    public Button btn21;
    public Button btn22;
    public Button btn23;
    public Button btn24;
    public Button btn25;
    public Button btn26;
    public Button btn27;
    public Button btn28;
    public Button btn29;
    public Button btn30;
    public Button btn31;
    public Button btn32;
    public Button btn33;
    public Button btn34;
    public Button btn35;
    public Button btn36;
    public Button btn3_36;
    public Button btn2_35;
    public Button btn1_34;
    public Button btnF12;
    public Button btnS12;
    public Button btnT12;
    public Button btn1_18;
    public Button btn19_36;
    public Button btnEven;
    public Button btnOdd;
    public Button btnRed;
    public Button btnBlack;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
