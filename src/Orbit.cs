using UnityEngine;

public class Orbit : MonoBehaviour
{
	public float degreesPerSecond = 10.0f;
    // Update is called once per frame
    void Update()
    {
        // At 10, one full circle around the origin takes 36 seconds.
        transform.RotateAround(Vector3.zero, Vector3.up, degreesPerSecond * Time.deltaTime);
    }
}
