/*
 * Shows popupPanel while the device reports no internet reachability. When the connection returns
 * after the panel was shown, it hides the panel, pushes game results through SyncManager and
 * refetches the balance with DashboardNav.GetUserBal.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckNetwork : MonoBehaviour
{
    public GameObject popupPanel;
    public InputField scoreD;
    public DashboardNav dashboardNav;

    /// <summary>
    /// Start only sets the panel's visibility, so a connection that is present at launch triggers
    /// no sync.
    /// </summary>
    void Start()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            popupPanel.SetActive(true);
        }
        else
        {
            popupPanel.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            popupPanel.SetActive(true);
        }
        else
        {
            // Testing activeSelf makes the resync run once per outage instead of on every
            // connected frame.
            if (popupPanel.activeSelf)
            {
                popupPanel.SetActive(false);
                SyncManager.Instance.UpdateGameResultNow();
                StartCoroutine(dashboardNav.GetUserBal(PersistanceManagerScript.Instance.user_session));
            }
        }
    }
}
