// Stand-in for SocialConnector: sharing prints what would be shared (text, URL, image path).
using UnityEngine;

namespace SocialConnector
{
    public class SocialConnector
    {
        public static void Share(string text, string url, string textureUrl)
        {
            Debug.Log("SocialConnector.Share text=\"" + text + "\" url=\"" + url + "\" image=\"" + textureUrl + "\"");
        }
    }
}
