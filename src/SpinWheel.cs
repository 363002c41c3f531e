/*
 * Spins this transform about z and a sphere about its y axis to the result held in
 * TSDataManager.Instance. Both spins start when Timer reaches 59, and the joker object is shown
 * only after the sphere lands on 315.
 */
using System.Collections; 
using System.Collections.Generic; 
using UnityEngine; 
using UnityEngine.UI;

public class SpinWheel : MonoBehaviour
{
    /// <summary>
    /// Set before both coroutines start and cleared by each when it ends, so a new spin can begin
    /// on the next FixedUpdate if Timer is still at least 59.
    /// </summary>
    bool spinning;
    public AnimationCurve animationCurve;

    public GameObject sphere;
    public GameObject joker;

    void FixedUpdate()
    {
        if(TSDataManager.Instance.Timer >= 59 && spinning == false) 
        {
            SetJoker(false);
            spinning =  true;
            StartCoroutine(SpinTheWheel());
            StartCoroutine(SpinTheSphere());
        }
    }

    public void SetPosition()
    {
        // Each GameResult step is 30 degrees clockwise, so GameResult 3 gives -90.
        transform.rotation = Quaternion.Euler(0,0, -30 * TSDataManager.Instance.GameResult);
        sphere.transform.rotation = Quaternion.Euler(sphere.transform.eulerAngles.x, TSDataManager.Instance.SphereAngle, sphere.transform.eulerAngles.z);
        SetJoker(true);
    }

    void SetJoker(bool visible = false)
    {
        if(visible == true)
        {
            // Exact float comparison, so the joker shows only when SphereAngle is exactly 315.
            if(TSDataManager.Instance.SphereAngle == 315.00f)
            {
                joker.SetActive(true);
            }
            else 
            {
                joker.SetActive(false);
            }
        }
        else
        {
            joker.SetActive(false);
        }
        
    }


    IEnumerator SpinTheWheel()
    {
        float timer = 0;
        float startAngle = this.transform.eulerAngles.z;

        float time = 4.5f;
        float maxAngle = 360 * 3; //3 Rotations

        while(timer < time)
        {
            // With startAngle 90 and GameResult 2, the factor is -1230; when the curve reaches 1,
            // z becomes -1140, which is the same angle as -60.
            float angle = (-maxAngle-startAngle-(30*TSDataManager.Instance.GameResult)) * animationCurve.Evaluate(timer/time);
            transform.eulerAngles = new Vector3(0, 0, angle + startAngle);

            timer += Time.deltaTime;
            yield return 0;
        }
        // The loop ends before the curve is sampled at the full time, so this snaps the wheel to
        // the exact result.
        transform.rotation = Quaternion.Euler(0,0, -30 * TSDataManager.Instance.GameResult);
        spinning = false;
    }

    IEnumerator SpinTheSphere()
    {
        float time = 4.5f;
        float timer = 0.0f;

        spinning = true;
        

        float maxAngle = 360 * 3 + TSDataManager.Instance.SphereAngle;
        float startAngle = sphere.transform.eulerAngles.y;
        while(timer < time)
        {
            // Recomputed each frame so the landing follows SphereAngle; start 45 and SphereAngle
            // 315 end at 1395, which is the same angle as 315.
            maxAngle = 360 * 3 + TSDataManager.Instance.SphereAngle - startAngle;
            float angle = maxAngle * animationCurve.Evaluate(timer / time);
            sphere.transform.eulerAngles = new Vector3(sphere.transform.eulerAngles.x, angle + startAngle, sphere.transform.eulerAngles.z);

            timer += Time.deltaTime;
            yield return 0;
        }

        sphere.transform.rotation = Quaternion.Euler(sphere.transform.eulerAngles.x, TSDataManager.Instance.SphereAngle, sphere.transform.eulerAngles.z);
        spinning = false;
        SetJoker(true);
    }

}
