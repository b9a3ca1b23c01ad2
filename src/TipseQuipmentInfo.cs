using MXFramework.UI;

/// <summary>
/// 设备提示，与首页一起打开
/// </summary>
public class TipseQuipmentInfo : BaseUI
{
    public override EnumLayerType GetLayerType()
    {
        return EnumLayerType.Tips;
    }

    public override EnumUIType GetUIType()
    {
        return EnumUIType.TipseQuipmentInfo;
    }
}
