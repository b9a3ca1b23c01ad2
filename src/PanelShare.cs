/*
 * Share sheet for the current page image. Init reads the image name once from the user model,
 * where PageView stores it when the user changes page. It then fades in the backdrop and raises
 * the button row. Each platform button passes its platform type and that name to ShareManager,
 * then closes the sheet; BtnClose closes without sharing.
 */
using UnityEngine;
using UnityEngine.UI;
using MXFramework.UI;
using DG.Tweening;
using cn.sharesdk.unity3d;

public class PanelShare : BaseUI
{

    private UserModel mUserModel;

    /// <summary>
    /// 蒙板
    /// </summary>
    private Image maskImage;
    /// <summary>
    /// 按钮移动
    /// </summary>
    private Image buttonImage;

    /// <summary>
    /// 分享图片
    /// </summary>
    private string shareImageUrl;

    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.panel;
    }

    public override EnumUIType GetUIType()
    {
        return EnumUIType.PanelShare;
    }

    protected override void OnStart()
    {
        base.OnStart();
        Init();
    }

    protected override void OnClick(GameObject _listener, object _args, params object[] _params)
    {
        base.OnClick(_listener, _args, _params);
        ClickButton(_listener);
    }

    private void Init() 
    {
        mUserModel = ModelMgr.Instance.GetModel<UserModel>();

        // The name is read once, so a page change while the sheet is open does not change what is
        // shared.
        shareImageUrl = mUserModel.ShareImageUrl;

        // The BtnClose Image doubles as the dimming mask that fades in and out.
        maskImage = transform.Find("Panel/BtnClose").GetComponent<Image>();
        buttonImage = transform.Find("Panel/Button").GetComponent<Image>();

        OpenPanelAnimation();
    }

    private void ClickButton(GameObject click) 
    {
        switch (click.name)
        {
            case "BtnClose":
                ClosePanelAnimation();
                break;
            case "BtnWechatMoments":
                ShareImageUrl(PlatformType.WeChatMoments);
                break;
            case "BtnWechat":
                ShareImageUrl(PlatformType.WeChat);
                break;
            case "BtnWeibo":
                ShareImageUrl(PlatformType.SinaWeibo);
                break;
            case "BtnQQ":
                ShareImageUrl(PlatformType.QQ);
                break;
            case "BtnQzone":
                ShareImageUrl(PlatformType.QZone);
                break;
        }
    }

    /// <summary>
    /// 打开面板动画
    /// </summary>
    private void OpenPanelAnimation() 
    {
        maskImage.DOFade(0.6f, 0.3f);
        // The row rises to y 200 after the mask has been fading for 0.2 s.
        buttonImage.GetComponent<RectTransform>().DOAnchorPosY(200, 0.3f, false).SetDelay(0.2f);
    }

    /// <summary>
    /// 关闭面板动画
    /// </summary>
    private void ClosePanelAnimation() 
    {
        // Reverses the opening: the row drops to y -350 first, the mask fades 0.2 s later, and
        // Close runs when that fade ends, 0.5 s in.
        buttonImage.GetComponent<RectTransform>().DOAnchorPosY(-350, 0.3f, false);
        maskImage.DOFade(0, 0.3f).SetDelay(0.2f).OnComplete(()=> 
        {
            this.Close();
        });
    }

    /// <summary>
    /// 分享图片
    /// </summary>
    public void ShareImageUrl(PlatformType palPlatformType)
    {
        // Sharing starts before the close animation, and the sheet closes whatever the share
        // result.
        ShareManager.Instance.ShareImage(shareImageUrl, palPlatformType);
        ClosePanelAnimation();
    }
}
