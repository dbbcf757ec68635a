/*
 * Supplies region-dependent snow values for the country code fixed at construction. GetCesl
 * returns a factor, which is 2.0 unless a CZ region defines its own. GetSk returns a
 * characteristic value, either from a fixed table or from formulas in A, rounded to a whole
 * number.
 */
using Pelvilor.DataModel;
using System;

namespace Pelvilor.ClimaLoads.Services
{
	public class SnowRegionProvider : ISnowRegionProvider
	{
		private readonly CountryCode fCountryCode;

		public SnowRegionProvider(CountryCode countryCode)
		{
			this.fCountryCode = countryCode;
		}

		public CountryCode CountryCode => this.fCountryCode;

		public double GetCesl(int region)
		{
			// Regions 4 and 5 share 3.7; any unlisted region or country falls through to 2.0.
			switch (CountryCode)
			{
				case CountryCode.CZ:
					switch (region)
					{
						case 1: return 2.1;
						case 2: return 2.2;
						case 3: return 2.5;
						case 4:
						case 5: return 3.7;
					}
					break;

				default:
					break;
			}

			
			return 2.0;
		}

		public double GetSk(int region, double A)
		{
			// Any unmatched country or region reaches the throw. CZ region 1 with A=0 gives 454,
			// and regions 1 and 3 share a formula. DE region 1 never goes below 700: A=100 gives
			// max(−0.7, 0.7)·1000 = 700.
			switch (CountryCode)
			{
				case CountryCode.AT:
					switch (region)
					{
						case 1: return 700;
						case 2: return 1000;
						case 3: return 1500;
						case 4: return 2000;
						case 5: return 2500;
						case 6: return 3000;
						case 7: return 4000;
						case 8: return 4000;
					}

					break;

				case CountryCode.CZ:
					switch (region)
					{
						case 1: return Math.Round((0.454 + A / 970) * 1000, 0);
						case 2: return Math.Round((0.425 + A / 505) * 1000, 0);
						case 3: return Math.Round((0.454 + A / 970) * 1000, 0);
						case 4: return Math.Round((0.716 + A / 430) * 1000, 0);
						case 5: return Math.Round((0.934 + A / 315) * 1000, 0);
					}
					break;

				case CountryCode.DE:
					switch (region)
					{
						case 1:
							return Math.Round(Math.Max((0.007 * A - 1.4), 0.7) * 1000, 0);
						case 2: return 900;
						case 3:
							{
								return Math.Round(Math.Max((0.006 * A - 0.6), 1.2) * 1000, 0);
							}
						case 4: return 1600;
						case 5:
							{
								return Math.Round(Math.Max(0.93 * Math.Pow(Math.E, 0.00134 * A), 2) * 1000, 0);
							}
					}

					break;
				default:
					break;
			}
			
			throw new NotSupportedException();
			
		}
	}
}
