using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Shell
{
	internal class Limits
	{
		private const int EMBEDDED_IMAGE_HEADER_OFFSET = 32;

		/// <summary>
		/// Compile-time constant: each use embeds 619 when it is compiled.
		/// </summary>
		public const int MaxItemCount	= 619;

	}
}
