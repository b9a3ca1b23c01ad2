/*
 * Home scene whose buttons open the audio guide, about us, settings or AR views. Init reads the
 * user model and a first-time-AR flag once.
 */
using MXFramework.UI;
using UnityEngine;

/// <summary>
/// 首页
/// </summary>
public class SceneHome : BaseUI
{
    private UserModel mUserModel;
    bool isFirstTimeOpenARScene;

    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.scene;
    }
    public override EnumUIType GetUIType()
    {
        return EnumUIType.SceneHome;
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

    void Init()
    {
        mUserModel = ModelMgr.Instance.GetModel<UserModel>();
        // The flag is copied into a field, so changes in the model are not seen while this scene
        // stays open.
        isFirstTimeOpenARScene = mUserModel.IsFirstTimeOpenARScene;
    }

    void ClickButton(GameObject click)
    {
        switch (click.name)
        {
            case "BtnAudioGuide":
                UIManager.Instance.OpenUI(EnumUIType.PanelAudioGuide);
                break;

            case "BtnAR":
                // On the first AR visit the help panel opens with "Home", and its start button
                // then opens AR. Otherwise this closes the equipment tip and this scene, opens AR
                // and notifies the model with this scene's name.
                if (isFirstTimeOpenARScene)
                {
                    UIManager.Instance.OpenUI(EnumUIType.PanelHelp, "Home");
                }
                else
                {
                    UIManager.Instance.CloseUI(EnumUIType.TipseQuipmentInfo);
                    Close();
                    UIManager.Instance.OpenUI(EnumUIType.SceneAR);
                    mUserModel.UpdateValue("OpenARDiscern", transform.name);
                }
                break;
            case "BtnAboutUs":
                UIManager.Instance.OpenUI(EnumUIType.PanelAboutUs);
                break;
            case "BtnSetting":
                // This scene closes before the settings scene opens.
                Close();
                UIManager.Instance.OpenUI(EnumUIType.SceneSetting);
                break;
        }
    }
}
