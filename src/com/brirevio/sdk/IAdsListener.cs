/*
 * Relays two no-argument Java listener callbacks, matched by method name through the proxy, to C#
 * delegates supplied at construction.
 */
using UnityEngine;
using System;
namespace com.brirevio.sdk
{
    public class IAdsListener : AndroidJavaProxy
    {
        public Action onAdsLoadedAction;
        public Action onAdsCompleteAction;
        public IAdsListener(Action onAdsLoadedAction, Action onAdsCompleteAction) : base("com.brirevio.sdk.IAdsListener")
        {
            this.onAdsLoadedAction = onAdsLoadedAction;
            this.onAdsCompleteAction = onAdsCompleteAction;
        }
        public void onAdsLoaded()
        {
            // Either delegate may be null; the matching callback then does nothing, so a caller
            // can subscribe to just one event.
            if (onAdsLoadedAction != null)
            {
                onAdsLoadedAction();
            }
        }
        public void onAdsComplete()
        {
            if (onAdsCompleteAction != null)
            {
                onAdsCompleteAction();
            }
        }
    }
}
