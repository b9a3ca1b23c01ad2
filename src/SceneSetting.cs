/*
 * Settings scene whose buttons open the help panel, open the quit-app tip, or return home by
 * closing this scene first.
 */
using UnityEngine;
using MXFramework.UI;

/// <summary>
/// 设置场景
/// </summary>
public class SceneSetting : BaseUI
{
    Transform buttonsTransform;

    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.scene;
    }
    public override EnumUIType GetUIType()
    {
        return EnumUIType.SceneSetting;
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
        buttonsTransform = transform.Find("Panel/Buttons").transform;
    }

    void ClickButton(GameObject click)
    {
        switch (click.name)
        {
            case "BtnHelp":
                // "Setting" becomes PanelHelp's opener name through its first scene argument.
                UIManager.Instance.OpenUI(EnumUIType.PanelHelp, "Setting");
                break;

            case "BtnQuitApp":
                UIManager.Instance.OpenUI(EnumUIType.TipsQuitApp);
                break;

            case "BtnHome":
                // This follows the home scene's settings button in reverse: close this scene, then
                // open the other.
                Close();
                UIManager.Instance.OpenUI(EnumUIType.SceneHome);
                break;
        }
    }
}
