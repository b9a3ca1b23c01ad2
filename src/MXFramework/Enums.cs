namespace MXFramework.UI
{
    /// <summary>
    /// UI类型，与 Resources/UIPrefab 中的预制体同名
    /// </summary>
    public enum EnumUIType
    {
        SceneHome,
        SceneSetting,
        SceneAR,
        PanelHelp,
        PanelList,
        PanelAboutUs,
        PanelAudioGuide,
        PanelLoading,
        PanelModelUI,
        PanelShare,
        TipseQuipmentInfo,
        TipsQuitApp,
        TipsDoubleClickEscapeQuitApp
    }

    /// <summary>
    /// UI层级
    /// </summary>
    public enum EnumLayerType
    {
        scene,
        panel,
        Tips
    }

    public enum EnumTouchEventType
    {
        OnClick
    }
}
