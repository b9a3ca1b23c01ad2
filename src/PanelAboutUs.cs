/*
 * Slides an about panel in from the right on start, and slides it back out before closing on
 * Escape, the close button, or a model update naming this panel. Each frame, a return-to-top
 * button is shown once the scroll view leaves the top. A scroll reset can be requested by that
 * button or by a double-click update, and it eases the view back to the top. The panel subscribes
 * to the user model's value updates in Init and unsubscribes in OnRelease.
 */
using DG.Tweening;
using MXFramework.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关于我们
/// </summary>
public class PanelAboutUs : BaseUI
{
    private UserModel mUserModel;

    private ScrollRect srect;
    private DragClosePanel dragClosePanel;

    bool isResetScrollRect;
    bool isSliding;

    private GameObject panel;
    private GameObject btnReturnTop;

    /// <summary>
    /// Lerp rate factor: at 60 fps, Time.deltaTime * 5 is about 0.083, so each frame covers roughly
    /// 8% of the remaining distance to the top.
    /// </summary>
    float smooting = 5;

    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.panel;
    }
    public override EnumUIType GetUIType()
    {
        return EnumUIType.PanelAboutUs;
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

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClosePanelAnimation();
        }
        // A mouse press during the ease cancels the reset and hands the scroll back to the user.
        if (isSliding && Input.GetMouseButtonDown(0))
        {
            isResetScrollRect = false;
            isSliding = false;
        }
        if (isResetScrollRect)
        {
            // A lerp only nears 1 and never reaches it, so the reset ends once the view is within
            // 0.01 of the top.
            if (Mathf.Abs(srect.verticalNormalizedPosition - 1) < 0.01f)
            {
                isResetScrollRect = false;
                isSliding = false;
            }
            srect.verticalNormalizedPosition = Mathf.Lerp(srect.verticalNormalizedPosition, 1, Time.deltaTime * smooting);
            isSliding = true;
        }

        // The button appears once the view is more than 5% below the top, which is 1 in normalized
        // terms.
        if (srect.verticalNormalizedPosition < 0.95f)
        {
            btnReturnTop.SetActive(true);
        }
        else
        {
            btnReturnTop.SetActive(false);
        }
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        mUserModel.valueUpdateEvent -= OnValueUpdateEvenArgs;
    }

    void Init()
    {
        mUserModel = ModelMgr.Instance.GetModel<UserModel>();
        mUserModel.valueUpdateEvent += OnValueUpdateEvenArgs;

        dragClosePanel = transform.GetComponent<DragClosePanel>();

        panel = transform.Find("Panel").gameObject;
        // The panel starts 1000 units to the right, so OpenPanelAnimation has an offscreen
        // position to slide from.
        panel.transform.localPosition = new Vector3(1000, 0, 0);
        OpenPanelAnimation();

        srect = transform.Find("Panel/Grid").GetComponent<ScrollRect>();
        btnReturnTop = transform.Find("Panel/BtnReturnTop").gameObject;
        btnReturnTop.SetActive(false);
    }

    void ClickButton(GameObject click)
    {
        switch (click.name)
        {
            case "BtnClose":
                // DragClosePanel may be absent from this object, so it is turned off only when
                // found.
                if (dragClosePanel != null)
                {
                    dragClosePanel.enabled = false;
                }
                ClosePanelAnimation();
                break;
            case "BtnReturnTop":
                ResetScrollRect();
                break;
        }
    }

    void OpenPanelAnimation()
    {
        panel.GetComponent<RectTransform>().DOAnchorPos(Vector3.zero, 0.2f);
    }

    void ClosePanelAnimation()
    {
        // Close runs only after the 0.2 s slide-out tween completes.
        panel.GetComponent<RectTransform>().DOAnchorPos(new Vector3(1000, 0, 0), 0.2f).OnComplete(() =>
        { 
            Close();
        }
        );
    }

    void ResetScrollRect()
    {
        isResetScrollRect = true;
        btnReturnTop.SetActive(false);
    }

    private void OnValueUpdateEvenArgs(object obj, ValueUpdateEvenArgs value)
    {
        // Keys are compared as plain strings. A "DragClosePanelName" update carries a panel name,
        // and only the panel whose transform name matches it closes.
        if (value.key == "DoubleClick")
        {
            ResetScrollRect();
        }
        else if (value.key == "DragClosePanelName")
        {
            // newValue must be non-null here, or ToString throws.
            string val = value.newValue.ToString();
            if (val.Equals(transform.name))
            {
                ClosePanelAnimation();
            }
        }
    }
}
