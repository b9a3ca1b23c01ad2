/// <summary>
/// 识别目标信息，来自 Resources/DiscernInfo.txt 的一行：Id,TargetType,AudionPath
/// </summary>
public class DiscernInfo
{
    public string Id;

    /// <summary>
    /// Holds one of the two values of EnumTargetType: ParticularsPanel or Model.
    /// </summary>
    public EnumTargetType TargetType;

    public string AudionPath;
}

public enum EnumTargetType
{
    ParticularsPanel,
    Model
}
