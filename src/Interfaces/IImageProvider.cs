/*
 * Exposes a single image through a read-only Picture property.
 */
using System.Drawing;
namespace Shell
{
	public interface IImageProvider
	{
		Image Picture { get; }
	}
}
