/*
 * Start menu and taskbar targets numbered from 0 in declaration order, so inserting a member
 * shifts later values.
 */
namespace eXPerience
{
	internal enum TabID
	{
		StartButton = 0,
		UserName,
		FastLink1,
		FastLink2,
		FastLink3,
		FastLink4,
		RecentLink1,
		RecentLink2,
		RecentLink3,
		AllPrograms,
		MyDocuments,
		MyDevice,
		ControlPanel,
		Help,
		Find,
		Run,
		Minimize,
		Exit,
		PowerOff,
		SafeExit,
		SoftReset,
		HardReset,
		Cancel
	}
}
