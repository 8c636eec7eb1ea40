/*
 * Plain data holder for one purchase entry, copied from a Java object when a query result is
 * turned into a C# list.
 */
using UnityEngine;

namespace com.brirevio.sdk
{
    public class PurchaseInfo
    {
        public string itemType;
        public string cpOrderId;
        public string extension;
        public string productId;
        public PurchaseInfo(string itemType, string cpOrderId, string productId, string extension)
        {
            this.itemType = itemType;
            this.cpOrderId = cpOrderId;
            this.productId = productId;
            this.extension = extension;
            UnityEngine.Debug.Log("itemType=" + itemType + " cpOrderId=" + cpOrderId + " productId=" + productId + " extension=" + extension);
        }
        public static PurchaseInfo FromJavaObject(AndroidJavaObject javaObject)
        {
            // The constructor takes productId before extension, matching this getter order, though
            // the fields are declared in a different order.
            return new PurchaseInfo(javaObject.Call<string>("getItemType"),
                javaObject.Call<string>("getCpOrderId"),
                javaObject.Call<string>("getProductId"),
                javaObject.Call<string>("getExtension"));
        }
    }
}
