/*
 * Plain data holder for a completed payment, filled from a Java result object through four string
 * getters.
 */
using UnityEngine;

namespace com.brirevio.sdk
{
    public class PayResult
    {
        public string productId;
        public string cpOrderId;
        public string productName;
        public string extension;
        public PayResult(string productId, string cpOrderId, string productName, string extension)
        {
            this.productId = productId;
            this.cpOrderId = cpOrderId;
            this.productName = productName;
            this.extension = extension;
            // Every construction writes all four values, including extension, to the Unity log.
            UnityEngine.Debug.Log("productId=" + productId + " cpOrderId=" + cpOrderId + " productName=" + productName + " extension=" + extension);
        }
        public static PayResult FromJavaObject(AndroidJavaObject javaObject)
        {
            // Getter order matches the constructor parameters, so each value lands in its
            // same-named field.
            return new PayResult(
                javaObject.Call<string>("getProductId"),
                javaObject.Call<string>("getCpOrderId"),
                javaObject.Call<string>("getProductName"),
                javaObject.Call<string>("getExtension")
            );
        }
    }
}
