/*
 * A ReloadSchedule under its own name; ColorPicker declares a field of this type.
 */
using eXPerience;
namespace Shell
{
	internal class TimerSchedule : ReloadSchedule
	{
	}
}
