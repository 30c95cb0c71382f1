namespace Shell
{
	public interface IShellHost
	{
		void ExNETController_EventHandler_OnTaskBarThemeItemChanged(object sender);
		void HandleUpdate(object sender);

	}
}
