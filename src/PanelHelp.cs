/*
 * Shows a three-step help panel that slides in from the right. Once the panel is in place, the
 * step images pop in and the step texts fade in one after another. SceneArgs[0] names the opener.
 * The start button closes all UI, opens the AR scene and sends an "OpenARDiscern" update carrying
 * this panel's name to the user model. Escape and the close button slide the panel back out before
 * closing.
 */
using DG.Tweening;
using MXFramework.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 帮助
/// </summary>
public class PanelHelp : BaseUI
{
    private UserModel mUserModel;
    /// <summary>
    /// Name passed by the opener; SceneHome passes "Home" and SceneSetting passes "Setting".
    /// </summary>
    private string openUiName;

    GameObject panel;

    GameObject stepImage01;
    GameObject stepText01;

    GameObject stepImage02;
    GameObject stepText02;

    GameObject stepImage03;
    GameObject stepText03;

    GameObject line;
    GameObject btnStart;
    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.panel;
    }
    public override EnumUIType GetUIType()
    {
        return EnumUIType.PanelHelp;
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
    }

    void Init()
    {
        mUserModel = ModelMgr.Instance.GetModel<UserModel>();
        panel = transform.Find("Panel").gameObject;
        panel.transform.localPosition = new Vector3(1000, 0, 0);
        OpenPanelAnimation();

        // Assumes the opener passed at least one argument.
        openUiName = SceneArgs[0].ToString();

        stepImage01 = transform.Find("Panel/StepImage01").gameObject;
        stepText01  = transform.Find("Panel/StepText01").gameObject;

        stepImage02 = transform.Find("Panel/StepImage02").gameObject;
        stepText02 = transform.Find("Panel/StepText02").gameObject;

        stepImage03 = transform.Find("Panel/StepImage03").gameObject;
        stepText03 = transform.Find("Panel/StepText03").gameObject;

        line        = transform.Find("Panel/line").gameObject;
        btnStart    = transform.Find("Panel/BtnStart").gameObject;

        // Scales start at zero so the open tween can grow them to full size. The texts and the
        // line are faded to their targets from whatever alpha they already have.
        stepImage01.transform.localScale = Vector3.zero;
        stepImage02.transform.localScale = Vector3.zero;
        stepImage03.transform.localScale = Vector3.zero;
        btnStart.transform.localScale = Vector3.zero;
    }
    void ClickButton(GameObject click)
    {
        switch (click.name)
        {
            case "BtnClose":
                ClosePanelAnimation();
                break;
            case "BtnStart":
                UIManager.Instance.CloseUIAll();
                UIManager.Instance.OpenUI(EnumUIType.SceneAR);
                // The model update is sent after the AR scene is opened, with this panel's
                // transform name as its value.
                mUserModel.UpdateValue("OpenARDiscern", transform.name);
                break;
        }
    }

    void OpenPanelAnimation()
    {
        // Steps are staggered 0.2 s apart (delays 0, 0.2 and 0.4), each lasting 0.2 s. The line
        // follows at 0.5 and the start button at 0.6, so everything ends 0.8 s after the 0.3 s
        // slide, which is 1.1 s after opening.
        panel.GetComponent<RectTransform>().DOAnchorPos(Vector3.zero, 0.3f).OnComplete(() =>
        {
            stepImage01.transform.DOScale(Vector3.one, 0.2f).SetDelay(0f);
            stepImage02.transform.DOScale(Vector3.one, 0.2f).SetDelay(0.2f);
            stepImage03.transform.DOScale(Vector3.one, 0.2f).SetDelay(0.4f);

            stepText01.GetComponent<Text>().DOFade(1, 0.2f).SetDelay(0f);
            stepText01.transform.Find("Text").GetComponent<Text>().DOFade(1, 0.2f).SetDelay(0f);
            // Each step's background image fades only to 0.2 alpha, while its texts fade to full.
            stepText01.transform.Find("Image").GetComponent<Image>().DOFade(0.2f, 0.2f).SetDelay(0f);

            stepText02.GetComponent<Text>().DOFade(1, 0.2f).SetDelay(0.2f);
            stepText02.transform.Find("Text").GetComponent<Text>().DOFade(1, 0.2f).SetDelay(0.2f);
            stepText02.transform.Find("Image").GetComponent<Image>().DOFade(0.2f, 0.2f).SetDelay(0.2f);

            stepText03.GetComponent<Text>().DOFade(1, 0.2f).SetDelay(0.4f);
            stepText03.transform.Find("Text").GetComponent<Text>().DOFade(1, 0.2f).SetDelay(0.4f);
            stepText03.transform.Find("Image").GetComponent<Image>().DOFade(0.2f, 0.2f).SetDelay(0.4f);


            line.GetComponent<Image>().DOFade(1, 0.2f).SetDelay(0.5f);
            btnStart.transform.DOScale(Vector3.one, 0.2f).SetDelay(0.6f);
        });
    }

    void ClosePanelAnimation()
    {
        panel.GetComponent<RectTransform>().DOAnchorPos(new Vector3(1000, 0, 0), 0.3f).OnComplete(() =>
        {
            Close();
        });
    }
}
