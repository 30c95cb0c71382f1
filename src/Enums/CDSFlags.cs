/*
 * Numeric values for display-change calls: flags, rotation angles, DEVMODE field bits and result
 * codes. DMD is a flag set whose zero member, DMDO_0, is the unrotated state.
 */
#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace eXPerience
{
	internal enum CDSFlags
	{
		CDS_TEST = 0x00000002,
		CDS_VIDEOPARAMETERS = 0x00000020,
		CDS_RESET = 0x40000000
	}


	[Flags()]
		internal enum DMD 
		{
		DMDO_0 = 0,
		DMDO_90  = 1,
		DMDO_180  = 2,
		DMDO_270  = 4
	}

	internal enum DM_Orient
	{
		DMORIENT_PORTRAIT  = 1,
		DMORIENT_LANDSCAPE  = 2
	}

	internal enum DM_Fields
	{
		DM_DISPLAYORIENTATION = 0x00800000,
		DM_DISPLAYQUERYORIENTATION = 0x1000000
	}

	internal enum CDSRet
	{
		DISP_CHANGE_SUCCESSFUL = 0,
		DISP_CHANGE_RESTART = 1,
		DISP_CHANGE_FAILED = -1
	}
}
