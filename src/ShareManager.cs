using UnityEngine;
using MXFramework.UI;
using cn.sharesdk.unity3d;

/// <summary>
/// 分享管理
/// </summary>
public class ShareManager : Singleton<ShareManager>
{
    private ShareSDK shareSDK;

    /// <summary>
    /// 分享图片
    /// </summary>
    public void ShareImage(string imageUrl, PlatformType platformType)
    {
        if (shareSDK == null)
        {
            shareSDK = new GameObject("ShareSDK").AddComponent<ShareSDK>();
        }
        ShareContent content = new ShareContent();
        content.SetImageUrl(imageUrl);
        content.SetShareType(ContentType.Image);
        shareSDK.ShareContent(platformType, content);
    }
}
