using UnityEngine;
using MXFramework.UI;

/// <summary>
/// 退出提示
/// </summary>
public class TipsQuitApp : BaseUI
{
    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.Tips;
    }

    public override EnumUIType GetUIType()
    {
        return EnumUIType.TipsQuitApp;
    }

    protected override void OnClick(GameObject _listener, object _args, params object[] _params)
    {
        base.OnClick(_listener, _args, _params);
        switch (_listener.name)
        {
            case "BtnConfirm":
                Application.Quit();
                break;
            case "BtnClose":
                Close();
                break;
        }
    }
}
