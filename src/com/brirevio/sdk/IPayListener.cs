/*
 * Receives payment outcome callbacks from Java. onPaid converts the Java result object into a
 * PayResult before calling the success delegate, and onPayFailed passes the message string
 * straight through. Each callback logs first and does nothing more when its delegate is null.
 */
using UnityEngine;
using System;
namespace com.brirevio.sdk
{
    public class IPayListener : AndroidJavaProxy
    {
        public Action<PayResult> onPaidAction;
        public Action<string> onPayFailedAction;

        public IPayListener(Action<PayResult> onPaidAction, Action<string> onPayFailedAction) : base("com.brirevio.sdk.IPayListener")
        {
            this.onPaidAction = onPaidAction;
            this.onPayFailedAction = onPayFailedAction;
        }

        public void onPaid(AndroidJavaObject payResult)
        {
            UnityEngine.Debug.Log("[PELVORO] onPaid");
            if (onPaidAction != null)
            {
                onPaidAction(PayResult.FromJavaObject(payResult));
            }
        }

        public void onPayFailed(string message)
        {
            UnityEngine.Debug.Log("[PELVORO] onPayFailed");
            if (onPayFailedAction != null)
            {
                onPayFailedAction(message);
            }
        }
    }
}
