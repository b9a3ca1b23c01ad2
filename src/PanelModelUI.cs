/*
 * Controls the on-screen buttons for a recognized 3D model. It takes the model id and audio path
 * from its scene arguments, slides in the close, details, reset and audio buttons, and plays or
 * stops the clip. Details and reset requests go out through the user model with this panel's name.
 * Its own handler answers a details request by hiding the panel and spawning a details prefab, and
 * shows the panel again on the close-details event. Closing slides the buttons away, closes the UI
 * and announces the close with the panel's name.
 */
using System;
using UnityEngine;
using MXFramework.UI;
using DG.Tweening;
using UnityEngine.UI;

public class PanelModelUI : BaseUI
{
    private UserModel mUserModel;

    /// <summary>
    /// 详情模型路径
    /// </summary>
    private string detailsModelPath;

    private string resId;
    private string audionPath;

    /// <summary>
    /// 面板窗口
    /// </summary>
    private GameObject panel;

    /// <summary>
    /// 播放语音
    /// </summary>
    private bool isPlay = false;

    /// <summary>
    /// 音频
    /// </summary>
    private AudioClip clip;
    private AudioSource audioSource;

    /// <summary>
    /// 语音按钮
    /// </summary>
    private RectTransform buttonAudion;

    /// <summary>
    /// 图解按钮
    /// </summary>
    private RectTransform buttonDetails;

    /// <summary>
    /// 复位按钮
    /// </summary>
    private RectTransform buttonReset;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    private RectTransform buttonClose;

    private GameObject audionIcon;
    private GameObject audionStopIcon;
    /// <summary>
    /// Set by Init, so OnRelease unsubscribes only a handler that was actually added.
    /// </summary>
    private bool isInit = false;

    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.panel;
    }

    public override EnumUIType GetUIType()
    {
        return EnumUIType.PanelModelUI;
    }

    protected override void OnClick(GameObject _listener, object _args, params object[] _params)
    {
        base.OnClick(_listener, _args, _params);
        OnClickButton(_listener);
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        if (isInit)
        {
            mUserModel.valueUpdateEvent -= OnValueUpdateEvenArgs;
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        Init();
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        // Resets the icon and isPlay once playback ends by itself, so the next tap plays again.
        if (isPlay && clip != null && audioSource != null)
        {
            // isPlaying turns false when the clip ends or Audion(false) stops it; either way the
            // icons go back.
            if (!audioSource.isPlaying)
            {
                isPlay = false;
                Audion(false);
            }
        }
    }

    private void Init()
    {
        mUserModel = ModelMgr.Instance.GetModel<UserModel>();
        mUserModel.valueUpdateEvent += OnValueUpdateEvenArgs;

        isInit = true;

        audionIcon = transform.Find("Panel/ButtonAudion/Audion").gameObject;
        audionStopIcon = transform.Find("Panel/ButtonAudion/AudionStop").gameObject;
        // The stop icon starts hidden; Audion swaps the two icons to match the playing state.
        audionStopIcon.SetActive(false);

        buttonAudion = transform.Find("Panel/ButtonAudion").GetComponent<RectTransform>();
        buttonDetails = transform.Find("Panel/ButtonDetails").GetComponent<RectTransform>();
        buttonReset = transform.Find("Panel/ButtonReset").GetComponent<RectTransform>();
        buttonClose = transform.Find("Panel/ButtonClose").GetComponent<RectTransform>();

        panel = transform.Find("Panel").gameObject;
        // The scene arguments must hold the id string first and the audio path second; other types
        // make the casts throw.
        resId = (string)SceneArgs[0];
        audionPath = (string)SceneArgs[1];

        audioSource = this.gameObject.GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = this.gameObject.AddComponent<AudioSource>();
        }
        // Keeps a clip from starting by itself.
        audioSource.playOnAwake = false;

        detailsModelPath = "ARPrefabs/ModelParticulars/" + resId;

        // "Audion/Null" means no audio: the audio button is hidden and the other two spread wider.
        if (audionPath.Equals("Audion/Null"))
        {
            OpenPanelUIAnimation(false);
            buttonAudion.gameObject.SetActive(false);
        }
        else
        {
            // Resources.Load returns null for a missing path, so clip may be null and Audion(true)
            // then does nothing.
            clip = (AudioClip)Resources.Load(audionPath, typeof(AudioClip));
            OpenPanelUIAnimation(true);
        }
    }

    private void OnClickButton(GameObject click)
    {
        switch (click.name)
        {
            case "ButtonClose":
                ClosePanelUIAnimation();
                break;
            case "ButtonDetails":
                // Broadcast through the user model; only the panel whose name is sent, this one,
                // spawns the details prefab.
                mUserModel.UpdateValue("ShowImagesDiscernTargetDetails", this.transform.name);
                // Stops playback while isPlay stays true, so the next OnUpdate sees the source
                // idle and clears the flag.
                Audion(false);
                break;
            case "ButtonReset":
                mUserModel.UpdateValue("ResetTargetModel", this.transform.name);
                break;
            case "ButtonAudion":
                // Toggles playback: the first tap plays and the second stops. With no clip the
                // flag still flips, but Audion(true) leaves the icons unchanged.
                isPlay = !isPlay;
                Audion(isPlay);
                break;
            default:
                break;
        }
    }

    private void OnValueUpdateEvenArgs(object obj, ValueUpdateEvenArgs value)
    {
        switch (value.key)
        {
            case "ShowImagesDiscernTargetDetails":
                // Several panels may receive the broadcast; only the one whose name was sent acts
                // on it.
                if (!this.transform.name.Equals(value.newValue))
                {
                    break;
                }
                panel.SetActive(false);
                // The path is ARPrefabs/ModelParticulars/ followed by the id, as built in Init.
                UnityEngine.Object detailsPrefab = Resources.Load(detailsModelPath) as GameObject;
                print(detailsModelPath);
                GameObject target = GameObject.Instantiate(detailsPrefab) as GameObject;

                target.transform.localPosition = Vector3.zero;
                target.transform.localScale = Vector3.one;
                // Resets the new object's local transform so it appears at the origin, unrotated
                // and at unit scale.
                target.transform.localEulerAngles = Vector3.zero;
                //为目标图标配置语音数据，语音储存在Resources文件夹中的Audion文件夹中
                Particulars pars = target.GetComponent<Particulars>();
                if (pars == null)
                {
                    pars = target.AddComponent<Particulars>();
                }
                pars.AudionPath = audionPath;
                // isDestroy is true for this details copy, while LoadRes sets it false on the
                // particulars panels it spawns.
                pars.isDestroy = true;
                break;
            case "CloseImagesDiscernTargetDetails":
                panel.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 播放或者停止
    /// </summary>
    private void Audion(bool play)
    {
        if (play)
        {
            // With no clip, it returns before touching the source or the icons.
            if (clip == null)
            {
                return;
            }
            audioSource.clip = clip;
            audioSource.Play();

            audionStopIcon.SetActive(true);
            audionIcon.gameObject.SetActive(false);
        }
        else
        {
            audioSource.Stop();
            audionStopIcon.SetActive(false);
            audionIcon.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置打开面板UI动画
    /// </summary>
    private void OpenPanelUIAnimation(bool isShowAudionButton)
    {
        // The buttons start off-screen, close at x -90 and the bottom row at y -85, then tween in
        // over 0.2 s.
        buttonClose.anchoredPosition = new Vector3(-90, -54, 0);
        if (isShowAudionButton)
        {
            buttonDetails.anchoredPosition = new Vector3(-100, -85, 0);
            buttonReset.anchoredPosition = new Vector3(100, -85, 0);
            // With audio, the three buttons sit 100 apart at -100, 0 and 100; without it, the
            // remaining two use -200 and 200.
            buttonAudion.anchoredPosition = new Vector3(0, -85, 0);
        }
        else
        {
            buttonDetails.anchoredPosition = new Vector3(-200, -85, 0);
            buttonReset.anchoredPosition = new Vector3(200, -85, 0);
        }


        buttonClose.DOAnchorPosX(67, 0.2f, false);
        buttonDetails.DOAnchorPosY(50, 0.2f, false);
        buttonReset.DOAnchorPosY(50, 0.2f, false);
        buttonAudion.DOAnchorPosY(50, 0.2f, false);
    }

    /// <summary>
    /// 设置关闭面板UI动画
    /// </summary>
    private void ClosePanelUIAnimation()
    {
        buttonClose.DOAnchorPosX(-90, 0.2f, false);
        buttonDetails.DOAnchorPosY(-85, 0.2f, false);
        buttonReset.DOAnchorPosY(-85, 0.2f, false);
        // All four tweens last 0.2 s, so the callback on the audio button's tween fires once the
        // whole row is out. That tween also runs when the button is hidden.
        buttonAudion.DOAnchorPosY(-85, 0.2f, false)
            .OnComplete(() =>
        {
            this.Close();
            // The close is announced with this panel's name after Close.
            mUserModel.UpdateValue("CloseImagesDiscernTarget", this.transform.name);
        });
    }
}
