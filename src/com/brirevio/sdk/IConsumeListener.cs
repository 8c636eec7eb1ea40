/*
 * Turns a Java success/failure listener into C# delegates: Java calls onSuccess or onFailure by
 * name, and each forwards to its delegate, passing the failure message through unchanged.
 */
using UnityEngine;
using System;
namespace com.brirevio.sdk
{
    public class IConsumeListener : AndroidJavaProxy
    {
        public Action onSuccessAction;
        public Action<string> onFailureAction;
        public IConsumeListener(Action onSuccessAction, Action<string> onFailureAction) : base("com.brirevio.sdk.IConsumeListener")
        {
            this.onSuccessAction = onSuccessAction;
            this.onFailureAction = onFailureAction;
        }
        public void onSuccess()
        {
            // A null delegate makes the callback a silent no-op.
            if (onSuccessAction != null)
            {
                onSuccessAction();
            }
        }
        public void onFailure(string message)
        {
            if (onFailureAction != null)
            {
                onFailureAction(message);
            }
        }
    }
}
