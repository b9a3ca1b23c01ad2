/*
 * Hosts a UniWebView inside a panel that slides in from the right. A loading overlay is shown
 * while pages load and an error overlay when loading fails. Init hides the web view and wires the
 * page start, finish and error callbacks, which then toggle the overlays and hide or show the web
 * view. The close button steps back through web history before closing, while Escape closes at
 * once.
 */
using DG.Tweening;
using MXFramework.UI;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 视频导览
/// </summary>
public class PanelAudioGuide : BaseUI
{
    RectTransform webImage;
    GameObject panel;
    UniWebView webView;

    GameObject lodingPanel;
    GameObject errorPanel;

    /// <summary>
    /// Start page address; every url reported by OnPageStarted is compared against it.
    /// </summary>
    string loadUrl = "http://wx.guide.example/index.php?s=/w17/WeiSite/Wap/lists/from/preview.html";

    /// <summary>
    /// Set on each page start; it is false only while the start page itself is loading.
    /// </summary>
    bool isOpenWeb;
    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.panel;
    }
    public override EnumUIType GetUIType()
    {
        return EnumUIType.PanelAudioGuide;
    }
    protected override void OnClick(GameObject _listener, object _args, params object[] _params)
    {
        base.OnClick(_listener, _args, _params);
        OnClickButton(_listener);
    }
    protected override void OnStart()
    {
        base.OnStart();
        Init();
    }
    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        webView = transform.Find("Panel/UniWebView").GetComponent<UniWebView>();
        // The view stays hidden until a page finishes loading and OnPageFinished shows it.
        webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);

        webImage = transform.Find("Panel/WebImage").GetComponent<RectTransform>();
        panel = transform.Find("Panel").gameObject;
        // Offset 1000 units right so the slide-in tween has a starting point.
        panel.transform.localPosition = new Vector3(1000, 0, 0);

        lodingPanel = transform.Find("Loding").gameObject;
        errorPanel = transform.Find("Error").gameObject;
        lodingPanel.SetActive(false);
        errorPanel.SetActive(false);
        OpenPanelAnimation();

        //加载开始  
        webView.OnPageStarted += (view, url) =>
        {
            if (url == loadUrl)
            {
                isOpenWeb = false;
            }
            else
            {
                isOpenWeb = true;
            }
            print("Loading started for url: " + url);
            lodingPanel.SetActive(true);
            errorPanel.SetActive(false);
            // The web view is hidden during each load so the loading overlay is visible instead.
            webView.Hide(true, UniWebViewTransitionEdge.None, 0.25f, null);
        };
        //加载完毕  
        webView.OnPageFinished += (view, statusCode, url) =>
        {
            print("加载网页完成！" + url);
            lodingPanel.SetActive(false);
            errorPanel.SetActive(false);
            // The view is shown after every finished load, whatever the statusCode.
            webView.Show(true, UniWebViewTransitionEdge.None, 0.25f, null);
        };
        //错误处理  
        webView.OnPageErrorReceived += (view, error, message) =>
        {
            lodingPanel.SetActive(false);
            errorPanel.SetActive(true);
            print("Errored.");
        };
        webView.SetToolbarDoneButtonText("关闭");
    }
    void OnClickButton(GameObject click)
    {
        switch (click.name)
        {
            case "BtnClose":
                ClosePanelAniation();
                break;
        }
    }
    void OpenPanelAnimation()
    {
        panel.GetComponent<RectTransform>().DOAnchorPos(Vector3.zero, 0.2f );
    }
    void ClosePanelAniation()
    {
        // Each press goes back one page while history remains. Only then does the panel close, and
        // it closes without a slide-out tween.
        if (webView.CanGoBack)
        {
            webView.GoBack();
        }
        else
        {
            Close();
        }
    }
}
