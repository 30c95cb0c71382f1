/*
 * Password purposes; only hard reset, with value 0, is defined.
 */
namespace eXPerience
{
	internal enum Password
	{
		HardReset = 0
	}
}
