/*
 * Moves the camera between two fixed poses in step with myTimer's seconds. At second 2 it glides
 * from the origin to (0.2, 10.3, 8.6) while tilting 54.2 degrees about x. At second 54 it waits 2
 * seconds, then glides back and tilts back by the same amount. Update sees the same whole second
 * on many frames, so the originalPosition flag makes each transition start only once per pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WheelCamera : MonoBehaviour
{
    public myTimer mt;
    /// <summary>
    /// True while the camera is at, or returning to, the origin pose.
    /// </summary>
    private bool originalPosition = true;

    // Update is called once per frame
    public void Update()
    {
        if ((int)mt.myCoolTimer == 54 && originalPosition == false)
        {
            originalPosition = true;
            StartCoroutine(cameraOriginalPosition());
        }
        else if ((int)mt.myCoolTimer == 2 && originalPosition)
        {
            originalPosition = false;
            cameraInPosition();
        }
    }

    private void cameraInPosition()
    {
        Vector3 secondCameraPosition = new Vector3(0.2f, 10.3f, 8.6f);
        Vector3 firstCameraPosition = new Vector3(0f, 0f, 0f);

        Vector3 secondCameraAngle = new Vector3(54.2f, 0, 0);
        Vector3 firstCameraAngle = new Vector3(0, 0, 0);


        StartCoroutine(moveCamera(firstCameraPosition,secondCameraPosition,0.1f));
        StartCoroutine(tiltCamera(Vector3.right * 54.2f,0.1f));
    }

    /// <summary>
    /// time grows by deltaTime/2 per frame, so the move takes about 2 seconds. Vector3.Lerp clamps
    /// t at 1, so the last frame lands exactly on second.
    /// </summary>
    private IEnumerator moveCamera(Vector3 first,Vector3 second,float scaler)
    {
        float time = 0;
        while (time < 1)
        {
            time += Time.deltaTime/2f;
            transform.localPosition = Vector3.Lerp(first, second, time);
            yield return null;
        }
    }

    private IEnumerator tiltCamera(Vector3 second,float scaler)
    {
        Quaternion fromAngle = transform.localRotation;
        // The target is relative to the current rotation. Adding 54.2 on x and later subtracting
        // it returns to the start, for example (0,0,0) → (54.2,0,0) → (0,0,0).
        Quaternion toAngle = Quaternion.Euler (transform.localEulerAngles + second);
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime/2f)
        {
            transform.localRotation = Quaternion.Lerp(fromAngle, toAngle, t);
            yield return null;
        }
        // The loop stops before t reaches 1, so the rotation is snapped to the exact target.
        transform.localRotation = toAngle;
    }

    private IEnumerator cameraOriginalPosition()
	{
        yield return new WaitForSeconds(2f);
		Vector3 firstPosition = new Vector3 (0.2f, 10.3f, 8.6f);
		Vector3 secondPosition = new Vector3 (0, 0, 0);
		Vector3 firstAngle = new Vector3 (54.2f, 0, 0);
		Vector3 secondAngle = new Vector3 (0, 0, 0);
        
        StartCoroutine(moveCamera(firstPosition,secondPosition,-0.1f));
        StartCoroutine(tiltCamera(Vector3.left * 54.2f,-0.1f));
    }
}
