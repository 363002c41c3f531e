using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the last five TS results as images. Each entry of the stored list selects one of the
/// sprites s0 to s11 by field name.
/// </summary>
public class TSLast10Data : MonoBehaviour
{
    public InputField load_data;
    public myTimer mt;
    public string dataHold;
    public Sprite s0, s1, s2, s3, s4, s5, s6, s7, s8, s9, s10, s11;
    public Image m1, m2, m3, m4, m5;


    public void Awake()
    {
        Start();
    }
    public void Start ()
	{
        // The value under "ltTS" is split on single spaces and only the first five tokens are
        // used. Each token must be 0 to 11, or the field lookup finds nothing. Until five are
        // stored the images are left as they are.
        dataHold = PlayerPrefs.GetString("ltTS");
        string[] holdData = dataHold.Split(' ');
        if (holdData.Length < 5)
        {
            return;
        }

        string name = "s" + holdData[0];
        m1.sprite = (Sprite)this.GetType().GetField(name).GetValue(this);
        name = "s" + holdData[1];
        m2.sprite = (Sprite)this.GetType().GetField(name).GetValue(this);
        name = "s" + holdData[2];
        m3.sprite = (Sprite)this.GetType().GetField(name).GetValue(this);
        name = "s" + holdData[3];
        m4.sprite = (Sprite)this.GetType().GetField(name).GetValue(this);
        name = "s" + holdData[4];
        m5.sprite = (Sprite)this.GetType().GetField(name).GetValue(this);

    }

    public void Update()
	{
        // Update runs every frame, so the images reload on every frame while the whole-second
        // timer reads 53.
        if ((int)mt.myCoolTimer == 53)
        {
            Start();
        }
    }
}
