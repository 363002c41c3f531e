/*
 * Sends a points transfer to the server as a JSON POST, using the entered target account, PIN and
 * amount, once the shown balance covers the amount. The result is written to the status text.
 * After a successful transfer, dashboardNav refetches the user's balance for the stored session.
 * resetValues clears the three input fields and the status text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PointsTransferScreen : MonoBehaviour
{
    public InputField toAccount;
    public InputField pin;
    public InputField amount;
    public Text status;
    public DashboardNav dashboardNav;
    public InputField balance;

    [System.Serializable]
    public class TransferData
    {
        public string toAccount;
        public string password;
        public double amount;
    }

    public void TransferPoints()
    {
        StartCoroutine(Transfer());
    }

    public IEnumerator Transfer()
    {

        // double.Parse throws on empty or non-numeric text, which ends the coroutine. For example,
        // a balance of 100 and an amount of 150 only shows Low Balance.
        if (double.Parse(balance.text) >= double.Parse(amount.text))
        {
            int timeout = 5;

            string jsonData = JsonUtility.ToJson(new TransferData()
            {
                toAccount = toAccount.text,
                password = pin.text,
                amount = double.Parse(amount.text)
            });

            UnityWebRequest www = new UnityWebRequest(ConfigLoader.URL + "/transferPoints");
            www.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(jsonData.ToCharArray()));
            www.downloadHandler = new DownloadHandlerBuffer();
            www.method = "POST";
            www.useHttpContinue = false;
            // The timeout is in seconds, so any request that takes longer than 5 seconds is
            // aborted and handled as an error.
            www.timeout = timeout;
            www.SetRequestHeader("Content-Type", "application/json");
            // The header value joins the stored token type and token with a single space.
            www.SetRequestHeader(PersistanceManagerScript.headerkey, PersistanceManagerScript.token_Type + " " + PersistanceManagerScript.headerToken);
            yield return www.SendWebRequest();
            // An empty or whitespace-only body counts as a failure even when the HTTP status is
            // successful.
            if (www.isNetworkError || www.isHttpError || string.IsNullOrWhiteSpace(www.downloadHandler.text))
            {

                Debug.Log(www.error);
                status.text = www.error ?? "Points Not Transferred";
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
                status.text = "Points Transferred";
                StartCoroutine(dashboardNav.GetUserBal(PersistanceManagerScript.Instance.user_session));
            }
            www.Dispose();
        }
        else
        {
            status.text = "Low Balance";
        }
    }

    public void resetValues()
    {
        toAccount.text = string.Empty;
        pin.text = string.Empty;
        amount.text = string.Empty;
        status.text = string.Empty;
    }

}
