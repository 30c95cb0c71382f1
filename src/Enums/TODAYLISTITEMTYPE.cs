/*
 * Today list item kinds numbered from 0; tlitNil, the last, is 5.
 */
#region Using directives

using Microsoft.Win32;

#endregion

namespace eXPerience
{
	internal enum TODAYLISTITEMTYPE
	{
		tlitOwnerInfo = 0,
		tlitAppointments,
		tlitMail,
		tlitTasks,
		tlitCustom,
		tlitNil
	}
}
