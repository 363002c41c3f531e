/*
 * Reads Config.xml from StreamingAssets when the object awakes and stores the text of its
 * /config/URL element in the static URL. The request coroutines put that address in front of every
 * endpoint path.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Policy;
using UnityEngine;
using System.Xml;
using System.IO;
using UnityEngine.Networking;

public class ConfigLoader : MonoBehaviour
{

    /// <summary>
    /// Null until loadXML finishes. On Android that takes at least one request yield, so code that
    /// reads URL earlier gets null.
    /// </summary>
    public static string URL;
    // Start is called before the first frame update

    void Awake()
    {
        StartCoroutine(loadXML());
    }

    void Start()
    {
        
    }

    private IEnumerator loadXML()
    {
        Debug.Log("in Load XML");
        string filepath = Path.Combine(Application.streamingAssetsPath,"Config.xml");
        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver stops the parser from fetching external entities or DTDs while it loads.
        xmlDoc.XmlResolver = null;
        // On Android, StreamingAssets sit inside the compressed package and cannot be read as a
        // plain file path, so the text is fetched with UnityWebRequest.
        if(Application.platform == RuntimePlatform.Android)
        {
            UnityWebRequest www = UnityWebRequest.Get(filepath);
            yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError)
                Debug.Log(www.error);
            else
            {
                Debug.Log(www.downloadHandler.text);
                xmlDoc.LoadXml(www.downloadHandler.text);
            }
        }
        else
        {
            xmlDoc.Load(filepath);
        }
        // The XPath is absolute: the root must be named config with a direct URL child. Otherwise
        // SelectSingleNode returns null and reading InnerText throws.
        var node = xmlDoc.DocumentElement.SelectSingleNode("/config/URL");
        Debug.Log("Connection URL : " + node.InnerText);
        URL = node.InnerText;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
