/*
 * Where start menu entries come from: the default path, the programs path or a custom path.
 */
namespace eXPerience
{
	internal enum StartMenuSource
	{
		DefaultPath = 0,
		ProgramsPath,
		CustomPath
	}
}
