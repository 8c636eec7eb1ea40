/*
 * Holds the user identity and token returned by a successful initialization, copied from a Java
 * object through three string getters.
 */
using UnityEngine;

namespace com.brirevio.sdk
{

    public class UserInfo
    {
        public string userId;
        public string userName;
        public string userToken;



        public UserInfo(string userId, string userName, string userToken)
        {
            this.userId = userId;
            this.userName = userName;
            this.userToken = userToken;
            // The token is masked in the log, while the id and name are written in full.
            UnityEngine.Debug.Log("userid=" + userId + " userName=" + userName + " userToken=***");
        }
        public static UserInfo FromJavaObject(AndroidJavaObject javaObject)
        {
            return new UserInfo(javaObject.Call<string>("getUserId"), javaObject.Call<string>("getUserName"), javaObject.Call<string>("getUserToken"));
        }
    }
}
