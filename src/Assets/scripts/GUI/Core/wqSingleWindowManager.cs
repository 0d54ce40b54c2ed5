/// <summary>
/// Points the windows of a scene at the scene's window manager.
/// </summary>
public class wqSingleWindowManager : wqLocalSingletonBehaviour<wqSingleWindowManager>
{
	public wqWindowManager wndManager;
}
