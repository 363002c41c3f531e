/*
 * Serializable holder of twelve double values, on0 to on11, with no behavior of its own.
 */
using UnityEngine; 
using UnityEngine.UI;
/// <summary>
/// This attribute lets Unity's serializer, JsonUtility included, read and write the public fields.
/// </summary>
[System.Serializable]
class TSBetModel
{    
    public double on0;
    public double on1;
    public double on2;
    public double on3;
    public double on4;
    public double on5;
    public double on6;
    public double on7;
    public double on8;
    public double on9;
    public double on10;
    public double on11;

    /// <summary>
    /// Copies each argument into the field of the same index.
    /// </summary>
    public TSBetModel(double on0, double on1, double on2, double on3, double on4, double on5, double on6, double on7, double on8, double on9, double on10, double on11)
    {
        this.on0 = on0;
        this.on1 = on1;
        this.on2 = on2;
        this.on3 = on3;
        this.on4 = on4;
        this.on5 = on5;
        this.on6 = on6;
        this.on7 = on7;
        this.on8 = on8;
        this.on9 = on9;
        this.on10 = on10;
        this.on11 = on11;
    }
}
