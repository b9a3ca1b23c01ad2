/*
 * Slide-in list panel with a smooth return-to-top. Init subscribes to the user model, parks the
 * panel 1000 units to the right and tweens it in. The Close button or Escape tweens it back out
 * and then closes the UI. OnUpdate drives the scroll-to-top glide frame by frame and shows the
 * return-top button only when the list is scrolled down.
 */
using UnityEngine;
using UnityEngine.UI;
using MXFramework.UI;
using DG.Tweening;

public class PanelList : BaseUI
{
    private UserModel mUserModel;

    /// <summary>
    /// 循环滚动
    /// </summary>
    private ScrollRect srect;

    /// <summary>
    /// 是否重置循环滚动
    /// </summary>
    private bool isResetScrollRect = false;

    /// <summary>
    /// 是否在滑动
    /// </summary>
    private bool isSliding = false;

    /// <summary>
    /// 滑动减缓效果
    /// </summary>
    private float smooting = 5f;

    /// <summary>
    /// 面板窗口
    /// </summary>
    private GameObject panel;

    /// <summary>
    ///返回顶部按钮
    /// </summary>
    private GameObject btnReturnTop;

    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.panel;
    }

    public override EnumUIType GetUIType()
    {
        return EnumUIType.PanelList;
    }

    protected override void OnStart()
    {
        base.OnStart();
        // Init must run before OnUpdate touches srect and btnReturnTop.
        Init();
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClosePanelAnimation();
        }

        // A new press during the glide cancels it, so the user's drag takes over.
        if (isSliding && Input.GetMouseButtonDown(0))
        {
            isResetScrollRect = false;
            isSliding = false;
        }

        if (isResetScrollRect)
        {
            // The glide stops once the position is within 0.01 of the top.
            if (Mathf.Abs(srect.verticalNormalizedPosition - 1f) < 0.01f)
            {
                isResetScrollRect = false;
                isSliding = false;
            }
            // The target 1.1 lies past the top, so the lerp reaches 1 in a few frames instead of
            // only approaching it. At 60 fps with smooting 5, each frame covers about 8% of the
            // gap, so from 0.5 the next value is about 0.55.
            srect.verticalNormalizedPosition = Mathf.Lerp(srect.verticalNormalizedPosition, 1.1f, Time.deltaTime * smooting);
            isSliding = true;
        }

        // A position below 0.98 means the list is scrolled more than 2% of its range away from the
        // top.
        if (srect.verticalNormalizedPosition < 0.98f)
        {
            btnReturnTop.SetActive(true);
        }
        else
        {
            btnReturnTop.SetActive(false);
        }
    }

    protected override void OnClick(GameObject _listener, System.Object _args, params System.Object[] _params)
    {
        base.OnClick(_listener, _args, _params);
        ClickButton(_listener);
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        // Pairs with the subscription made in Init.
        mUserModel.valueUpdateEvent -= OnValueUpdateEvenArgs;
    }

    private void Init() 
    {
        mUserModel = ModelMgr.Instance.GetModel<UserModel>();
        mUserModel.valueUpdateEvent += OnValueUpdateEvenArgs;

        panel = transform.Find("Panel").gameObject;
       
        //panel移动到右边
        panel.transform.localPosition = new Vector3(1000, 0,0);

        srect = transform.Find("Panel/ScrollRect").GetComponent<ScrollRect>();
        btnReturnTop = transform.Find("Panel/BtnReturnTop").gameObject;
        btnReturnTop.SetActive(false);

        OpenPanelAnimation();
    }

    private void ClickButton(GameObject click) 
    {
        // The two names are checked separately; any other button does nothing here.
        if (click.name == "BtnClose")
        {
            ClosePanelAnimation();
        }
        if (click.name == "BtnReturnTop")
        {
            ResetScrollRect();
        }
    }

    /// <summary>
    /// 打开面板动画
    /// </summary>
    private void OpenPanelAnimation() 
    {
        panel.GetComponent<RectTransform>().DOAnchorPos(Vector3.zero, 0.2f, false);
    }

    /// <summary>
    /// 关闭面板动画
    /// </summary>
    private void ClosePanelAnimation() 
    {
        // Sliding back to x 1000 matches the start position set in Init, and Close runs only after
        // the 0.2 s tween ends.
        panel.GetComponent<RectTransform>().DOAnchorPos(new Vector3(1000, 0, 0), 0.2f, false)
        .OnComplete(()=> 
        {
            this.Close();
        });
    }

    /// <summary>
    /// 按钮操作
    /// </summary>
    private void ResetScrollRect() 
    {
        // Only raises the flag; OnUpdate does the motion.
        isResetScrollRect = true;
        btnReturnTop.SetActive(false);
    }

    private void OnValueUpdateEvenArgs(object obj, ValueUpdateEvenArgs value)
    {

    }
}
