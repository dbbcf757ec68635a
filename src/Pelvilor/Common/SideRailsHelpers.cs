using Pelvilor.Common.Helpers;

namespace Pelvilor.Common
{
	public static class SideRailsHelpers
	{
		/// <summary>
		/// Struts can be deactivated.
		/// This helper method returns possible Struts numbers range for given side rails length.
		/// </summary>
		/// <param name="length">Side rails length</param>
		/// <param name="min"></param>
		/// <param name="max"></param>
		public static void GetStrutsNumberRange(double length, out int min, out int max)
		{
			if (MathHelper.CompareTo(length, 6, 3) <= 0)
			{
				min = 1;
				max = 4;
			}
			else if (MathHelper.CompareTo(length, 10, 3) <= 0)
			{
				min = 2;
				max = 4;
			}
			else if (MathHelper.CompareTo(length, 13, 3) <= 0)
			{
				min = 3;
				max = 4;
			}
			else
			{
				min = 4;
				max = 4;
			}
		}
	}
}
