/*
 * Bridges Unity to a Java class on Android. Each call fetches the current Unity activity through
 * UnityPlayer and passes it to a static Java method. ExtraListener is an AndroidJavaProxy that
 * Java calls back on success or failure, and it forwards each call to one of the two delegates it
 * was built with. The third and fourth methods do nothing.
 */
using System;
using UnityEngine;

public class BrirevioExtra
{
    public static void Extra_Method_One()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass extraClass = new AndroidJavaClass("com.brirevio.sdk.extra.ExtraAT");
        extraClass.CallStatic("ext_method_one", activity);
    }

    public static void Extra_Method_Two(string key, ExtraListener extraListener)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass extraClass = new AndroidJavaClass("com.brirevio.sdk.extra.ExtraAT");
        // A fresh proxy is built here. It reuses the caller's success delegate and wraps the
        // failure path in a lambda, which reads extraListener.onFailureAction only when Java calls
        // back.
        extraClass.CallStatic("ext_method_two", activity, key, new ExtraListener(extraListener.onSuccessAction, (string message) =>
        {
            extraListener.onFailureAction(message);
        }));
    }

    public static void Extra_Method_Three()
    {

    }
    public static void Extra_Method_Four()
    {

    }
}

public class ExtraListener : AndroidJavaProxy
{
    internal Action onSuccessAction;
    internal Action<string> onFailureAction;

    /// <summary>
    /// The base string names the Java interface this proxy implements. Java reaches onSuccess and
    /// onFailure by those method names, so renaming them breaks the callbacks.
    /// </summary>
    public ExtraListener(Action onSuccessAction, Action<string> onFailureAction) : base("com.brirevio.sdk.extra.ExtraListener")
    {
        this.onSuccessAction = onSuccessAction;
        this.onFailureAction = onFailureAction;
    }

    public void onSuccess()
    {
        onSuccessAction();
    }

    // 失败回调
    public void onFailure(string message)
    {
        onFailureAction(message);
    }
}
