/*
 * Maps a bay length and a roof angle in radians to a minimum and maximum strut count, with the
 * maximum fixed at 4. An empty string is returned when the angle falls within a handled band.
 * Beyond that band, a text resource message is returned and both counts are set to 4. The 3D
 * variant also makes a zero minimum depend on purlin stability.
 */
using System;

namespace Pelvilor.CalcController.Purlins
{
	public static class SameSpanDataTools
	{
		private const int DefaultStrutMaxLimit = 4;

		public static string GetStrutsLimits(double bayLength, double roofAngle, out int min, out int max)
		{
			max = DefaultStrutMaxLimit;
			// Converts radians to degrees, so 0.2 rad gives about 11.5 degrees and selects the
			// flattest band.
			double angleOfRoof = roofAngle * 180.0 / Math.PI;
			double length = bayLength;

			if (angleOfRoof <= 15)
			{
				if (length <= 5)
				{
					min = 0;
				}
				else if (length <= 8)
				{
					min = 0;
				}
				else if (length <= 13)
				{
					min = 1;
				}
				else
				{
					min = 2;
				}
			}
			else if (angleOfRoof <= 25)
			{
				if (length <= 6)
				{
					min = 0;
				}
				else if (length <= 8)
				{
					min = 1;
				}
				else if (length <= 13)
				{
					min = 2;
				}
				else
				{
					min = 3;
				}
			}
			else
			{
				min = max = DefaultStrutMaxLimit;
				return PurlinChecks.TextResources.GetText(5618);
			}

			return String.Empty;
		}

		public static string GetStrutsLimits3D(double bayLength, double roofAngle, DataModel.StabilityRestriction purlinStability, out int min, out int max)
		{
			max = DefaultStrutMaxLimit;
			double angleOfRoof = roofAngle * 180.0 / Math.PI;
			double length = bayLength;

			if (angleOfRoof <= 75)
			{
				// A bay of length 5 with an unrestrained purlin fails this test and falls through
				// to the next branch, getting a minimum of 1.
				if (length <= 6 && purlinStability == DataModel.StabilityRestriction.Restrained)
				{
					min = 0;
				}
				else if (length <= 8)
				{
					min = 1;
				}
				else if (length <= 13)
				{
					min = 2;
				}
				else
				{
					min = 3;
				}
			}
			else
			{
				min = max = DefaultStrutMaxLimit;
				return PurlinChecks.TextResources.GetText(5618);
			}

			return String.Empty;
		}
	}
}
