/*
 * Converts a Java query result into a C# list of PurchaseInfo for a success delegate, or forwards
 * a failure message. The success path reads the inventory object's getPurchaseInfos list and
 * copies each element by index. It disposes the inventory, the list and each element as it goes.
 */
using UnityEngine;
using System;
namespace com.brirevio.sdk
{
    public class IQueryListener : AndroidJavaProxy
    {
        public Action<System.Collections.Generic.List<PurchaseInfo>> onSuccessAction;
        public Action<string> onFailureAction;
        public IQueryListener(Action<System.Collections.Generic.List<PurchaseInfo>> onSuccessAction, Action<string> onFailureAction) : base("com.brirevio.sdk.IQueryListener")
        {
            this.onSuccessAction = onSuccessAction;
            this.onFailureAction = onFailureAction;
        }
        public void onSuccess(AndroidJavaObject inventoryObj)
        {
            if (onSuccessAction != null)
            {
                var result = new System.Collections.Generic.List<PurchaseInfo>();
                // The using block releases the Java inventory reference once copying finishes and
                // before the delegate runs, so the delegate receives only plain C# objects.
                using (inventoryObj)
                {
                    using (var purchaseInfoList = inventoryObj.Call<AndroidJavaObject>("getPurchaseInfos"))
                    {
                        int size = purchaseInfoList.Call<int>("size");
                        for (int i = 0; i < size; i++)
                        {
                            using (var item = purchaseInfoList.Call<AndroidJavaObject>("get", i))
                            {
                                result.Add(PurchaseInfo.FromJavaObject(item));
                            }
                        }
                    }
                }
                onSuccessAction(result);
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
