/*
 * Forwards Java share-UI success and failure callbacks to C# delegates, passing the failure text
 * unchanged.
 */
using UnityEngine;
using System;
namespace com.brirevio.sdk
{
    public class IShareUiListener : AndroidJavaProxy
    {
        public Action onSucceedAction;
        public Action<string> onFailedAction;
        public IShareUiListener(Action onSucceedAction, Action<string> onFailedAction) : base("com.brirevio.sdk.IShareUiListener")
        {
            this.onSucceedAction = onSucceedAction;
            this.onFailedAction = onFailedAction;
        }
        public void onSucceed()
        {
            // Unlike the other listeners, a missing delegate is logged rather than silently
            // ignored, which shows that Java did call back when nothing was subscribed.
            if (onSucceedAction != null)
            {
                onSucceedAction();
            }
            else
            {
                UnityEngine.Debug.Log("onSucceed null");
            }
        }
        public void onFailed(string paramString)
        {
            if (onFailedAction != null)
            {
                onFailedAction(paramString);
            }
            else
            {
                UnityEngine.Debug.Log("onFailed null");
            }
        }
    }
}
