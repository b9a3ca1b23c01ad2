/// <summary>
/// Holds string keys matching the literals that the other files pass to UserModel.UpdateValue, such
/// as "DetectLeaveApp" and "DragClosePanelName". Each value equals its constant's name, except
/// OpenImagesDiscernTargetDetails, whose value begins with "Show".
/// </summary>
public class Names
{
	public const string DoubleClick = "DoubleClick";

	public const string CloseImagesDiscernTarget = "CloseImagesDiscernTarget";

	public const string OpenARDiscern = "OpenARDiscern";

	public const string CloseARDiscern = "CloseARDiscern";

	public const string OpenImagesDiscernTargetDetails = "ShowImagesDiscernTargetDetails";

	public const string CloseImagesDiscernTargetDetails = "CloseImagesDiscernTargetDetails";

	public const string ResetTargetModel = "ResetTargetModel";

	public const string DetectLeaveApp = "DetectLeaveApp";

	public const string DragEvent = "DragEvent";

	public const string DragClosePanelName = "DragClosePanelName";

	public const string FoundID="FoundID";
}
