/*
 * A ReloadSchedule under its own name; ScheduleControl keeps NextRun in one.
 */
using eXPerience;
namespace Shell
{
	internal class DateSchedule : ReloadSchedule
	{
	}
}
