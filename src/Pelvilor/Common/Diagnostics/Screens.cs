/*
 * Screen name constants; Help is the only one defined.
 */
namespace Pelvilor.Common.Diagnostics
{
	public class Screens
	{
		public const string Help = "Help";
	}
}
