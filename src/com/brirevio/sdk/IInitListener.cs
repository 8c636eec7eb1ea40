/*
 * Two proxies receive Java callbacks and hand converted results to C# delegates. The init proxy
 * turns the Java user object into a UserInfo and forwards failures as a string. The leaderboard
 * proxy copies each element of a Java list into a LeaderboardScore and passes the whole list on.
 * Both log on entry and skip the delegate when it is null.
 */
using UnityEngine;
using System;
namespace com.brirevio.sdk
{
    public class IInitListener : AndroidJavaProxy
    {
        internal Action<UserInfo> onInitializedAction;
        internal Action<string> onInitializeFailedAction;

        public IInitListener(Action<UserInfo> onInitializedAction, Action<string> onInitializeFailedAction) : base("com.brirevio.sdk.IInitListener")
        {
            this.onInitializedAction = onInitializedAction;
            this.onInitializeFailedAction = onInitializeFailedAction;
        }

        public void onInitialized(AndroidJavaObject userInfo)
        {
            UnityEngine.Debug.Log("[PELVORO] onInitialized");
            if (onInitializedAction != null)
            {
                // Conversion happens only when a delegate is set, so with no subscriber the Java
                // object is never read.
                onInitializedAction(UserInfo.FromJavaObject(userInfo));
            }
        }

        public void onInitializeFailed(string message)
        {
            UnityEngine.Debug.Log("[PELVORO] onInitializeFailed");
            if (onInitializeFailedAction != null)
            {
                onInitializeFailedAction(message);
            }
        }
    }

    
    public class ILeaderboardListener : AndroidJavaProxy
    {

        public Action<System.Collections.Generic.List<LeaderboardScore>> onSuccessAction;

        public ILeaderboardListener(Action<System.Collections.Generic.List<LeaderboardScore>> onSuccessAction) : base("com.brirevio.sdk.ILeaderboardListener")
        {
            this.onSuccessAction = onSuccessAction;
        }

        public void onSuccess(AndroidJavaObject list)
        {
            UnityEngine.Debug.Log("[PELVORO] Leaderboard onSuccess");
            if (onSuccessAction != null)
            {
                var result = new System.Collections.Generic.List<LeaderboardScore>();
                // The Java list is walked by index through size() and get(i), so an empty list
                // yields an empty C# list, and each element reference is disposed right after it
                // is copied.
                int size = list.Call<int>("size");
                for (int i = 0; i < size; i++)
                {
                    using (AndroidJavaObject item = list.Call<AndroidJavaObject>("get", i))
                    {
                        result.Add(LeaderboardScore.FromJavaObject(item));
                    }
                }
                list.Dispose();
                onSuccessAction(result);
            }
        }



    }
}
