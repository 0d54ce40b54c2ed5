/// <summary>
/// What ConfirmPanel and MessagePanel show and call back, set right before they are opened.
/// </summary>
public static class GUIPanelsParams
{
	public static string confirmTitle;
	public static string confirmBody;
	/// <summary>
	/// These are static, so values stay from the last panel until they are overwritten.
	/// </summary>
	public static System.Action OnConfirmYes;
	public static System.Action OnConfirmNo;

	public static string messageTitle;
	public static string messageBody;
	public static System.Action OnMessageOk;
}
