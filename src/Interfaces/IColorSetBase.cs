/*
 * Display title and internal name shared by color sets and color maps.
 */
namespace Shell
{
	internal interface IColorSetBase
	{
		string Title { get; set; }
		string InternalName { get; set; }
		
	}
}
