using UnityEngine; 
using UnityEngine.UI;
/// <summary>
/// This component has no fields, and both of its Unity message methods are empty.
/// </summary>
public class ChangeImageOnHover : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
