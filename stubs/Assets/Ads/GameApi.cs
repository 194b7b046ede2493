// Stand-in for the Android host class gamelib.GameApi (reached through AndroidJavaClass): shows no ad, sells nothing, never reports a reward.
using UnityEngine;

namespace gamelib
{
    public static class GameApi
    {
        // The ad counter the host reports; 0 or 1 would put the game in review mode. Only tests change this.
        public static int AdsCounter = 100;

        public static int getAdsCtr()
        {
            return AdsCounter;
        }

        public static bool rateShowAds(int adPoint)
        {
            return false;
        }

        public static void postShowBanner()
        {
            Debug.Log("GameApi: postShowBanner (no banner)");
        }

        public static void triggerBanner(bool hide)
        {
            Debug.Log("GameApi: triggerBanner " + hide);
        }

        public static void postShowInter()
        {
            Debug.Log("GameApi: postShowInter (no ad)");
        }

        public static void postShowVedio()
        {
            Debug.Log("GameApi: postShowVedio (no video)");
        }

        public static void postShowVideoMessage(string msg)
        {
            Debug.Log("GameApi: postShowVideoMessage \"" + msg + "\" (no video)");
        }

        public static void postShowChooseMessage(string msg, string itemId)
        {
            Debug.Log("GameApi: postShowChooseMessage \"" + msg + "\" " + itemId + " (nothing unlocked)");
        }

        public static void showToast(string msg)
        {
            Debug.Log("GameApi: toast \"" + msg + "\"");
        }

        public static void checkRelock()
        {
        }

        public static void saveUnlockItem(string item)
        {
            Debug.Log("GameApi: saveUnlockItem " + item);
        }

        public static void postShowSplash()
        {
        }

        public static void postHideSplash()
        {
        }
    }
}
