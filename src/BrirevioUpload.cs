/*
 * Forwards three game events to a Java singleton that is fetched once in a static initializer: a
 * register status, role creation and a level change. GetInstance lazily creates a persistent
 * GameObject that carries this component, so one instance survives scene loads.
 */
using UnityEngine;

public class BrirevioUpload : MonoBehaviour
{
    /// <summary>
    /// The static readonly initializer runs when the class is first used, so the Java object exists
    /// before any instance and all instances share it.
    /// </summary>
    private static readonly AndroidJavaObject uploadObj = new AndroidJavaClass("com.brirevio.sdk.upload.ReportData").CallStatic<AndroidJavaObject>("getInstance");
    private static BrirevioUpload instance;

    public static BrirevioUpload GetInstance()
    {
        if (instance == null)
        {
            GameObject gameObject = new GameObject(typeof(BrirevioUpload).Name);
            // Because the object survives scene loads, instance stays non-null and later calls
            // return the same component.
            DontDestroyOnLoad(gameObject);
            instance = gameObject.AddComponent<BrirevioUpload>();
        }
        return instance;
    }

    public void at_register(bool status)  // true，false
    {
        uploadObj.Call("at_register", status);
    }

    public void at_createRole(string roleName)
    {
        uploadObj.Call("at_createRole", roleName);
    }

    public void at_updateLevel(int level)
    {
        uploadObj.Call("at_updateLevel", level);
    }
}
