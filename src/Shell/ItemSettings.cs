using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Shell
{
	internal class ItemSettings
	{
		/// <summary>
		/// Compile-time constant: each use embeds 692 when it is compiled.
		/// </summary>
		public const int SettingsBlockSize	= 692;		

		private IntPtr hRegKey;

		private int iRegSize;

		private uint uKeyIndex;

		private string sKeyName;

		private string sKeyValue;


	}
}
