/*
 * Holds one leaderboard row copied out of a Java object, with the score kept as the string the
 * Java getter returns.
 */
using UnityEngine;
namespace com.brirevio.sdk
{
    public class LeaderboardScore
    {

        public string userId;
        public string userName;
        public string createTime;
        public string score;
        public int id;

        public LeaderboardScore(string userId, int id, string score, string userName, string createTime)
        {

            this.userId = userId;
            this.id = id;
            this.score = score;
            this.userName = userName;
            this.createTime = createTime;

        }

        public static LeaderboardScore FromJavaObject(AndroidJavaObject javaObject)
        {
            // Reads five getters whose order must match the constructor, which takes id and score
            // before userName, unlike the field order. The Java object itself is left for the
            // caller to dispose.
            return new LeaderboardScore(
                javaObject.Call<string>("getUserId"),
                javaObject.Call<int>("getId"),
                javaObject.Call<string>("getScore"),
                javaObject.Call<string>("getUserName"),
                javaObject.Call<string>("getCreateTime"));
        }
    }
}
