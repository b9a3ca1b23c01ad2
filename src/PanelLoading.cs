/*
 * Loading panel that reads a scene name from its first scene argument and starts loading that
 * scene asynchronously as soon as it starts.
 */
using UnityEngine;
using MXFramework.UI;

/// <summary>
/// Loading面板
/// </summary>

public class PanelLoading : BaseUI
{
    private string sceneName;

    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.panel;
    }

    public override EnumUIType GetUIType()
    {
        return EnumUIType.PanelLoading;
    }

    protected override void OnStart()
    {
        base.OnStart();
        Init();
    }
    protected override void OnClick(GameObject _listener, object _args, params object[] _params)
    {
        base.OnClick(_listener, _args, _params);
    }
    void Init()
    {
        // The opener must pass the scene name as the first argument. The load is started with a
        // null second argument.
        sceneName = SceneArgs[0].ToString();
        SceneManager.Instance.LoadSceneAsync(sceneName, null);
    }
}
