// Stand-in for the ShareSDK plug-in (cn.sharesdk.unity3d): there is no social platform here, so a
// share is printed with its platform and image URL, and no result is reported back.
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        SinaWeibo,
        QZone,
        WeChat,
        WeChatMoments,
        QQ
    }

    public static class ContentType
    {
        public const int Image = 2;
    }

    public class ShareContent
    {
        internal string imageUrl;
        internal int shareType;

        public void SetImageUrl(string url) => imageUrl = url;

        public void SetShareType(int type) => shareType = type;
    }

    public class ShareSDK : MonoBehaviour
    {
        public void ShareContent(PlatformType platform, ShareContent content) =>
            Debug.Log("ShareSDK: shares to " + platform + " the image " + content.imageUrl);
    }
}
