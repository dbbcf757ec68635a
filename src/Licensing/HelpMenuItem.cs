/*
 * Names three help-menu choices, with explicit integer values zero through two.
 */
namespace Licensing
{
	internal enum HelpMenuItem
	{
		ViewHelp = 0,
		Licence = 1,
		About = 2,
	}
}
