/*
 * Supplies default snow-load inputs for one country fixed at construction: a coefficient chosen by
 * one region number, a site altitude, and a characteristic load computed from another region
 * number and the altitude. SetDefault chains the three lookups into a SnowLoad and feeds the
 * altitude it has just stored into the load formula. The altitude comes from application settings
 * when a service locator provider is set, and otherwise from a per-country constant. Apart from
 * the country code, no state is kept.
 */
using System;
using System.Linq;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Snow;

namespace Pelvilor.ClimaLoads.Services
{
    public class SnowRegionProvider : ISnowRegionProvider
    {
        /// <summary>
        /// Set once in the constructor. It selects every country branch below, and a country with
        /// no branch falls through to the default results.
        /// </summary>
        readonly CountryCode countryCode;

        public SnowRegionProvider(CountryCode countryCode)
        {
            this.countryCode = countryCode;
        }

        public CountryCode CountryCode { get { return countryCode; } }
        #region ISnowRegionProvider Members

        public double GetCesl(int region)
        {
            // Only Sk has region-specific values. Every other country, and any unlisted Sk
            // region, gets 2.
            if (CountryCode == Pelvilor.DataModel.CountryCode.Sk)
            {
                switch (region)
                {

                    case 1:
                        return 2.1;
                    case 2:
                        return 2.2;
                    case 3:
                        return 2.5;
                    case 4:
                    case 5:
                        return 3.7;
                    default:
                        return 2;

                }
            }

            return 2;
        }

        public double GetAltitude()
        {
            // Application settings take precedence whenever a locator provider is set. The
            // per-country constants are used only without one.
            if (CommonServiceLocator.ServiceLocator.IsLocationProviderSet)
            {
                IApplicationSettings settings =
                    CommonServiceLocator.ServiceLocator.Current.GetInstance<IApplicationSettings>();
                return settings.GetAltitude();
            }
            else
            {
                switch (CountryCode)
                {
                    case Pelvilor.DataModel.CountryCode.De: return 150.0;
                    // Every country except De, including Sk and Pl, gets 400 here.
                    default: return 400.0;
                }
            }
        }

        /// <summary>
        /// A is the altitude used by the formulas. Results are scaled by 1000 and rounded to whole
        /// numbers. Regions with no case return 0, except POL, which returns 1000 for any region.
        /// </summary>
        public double GetSk(int region, double A)
        {
            switch (CountryCode)
            {
                case Pelvilor.DataModel.CountryCode.CEN:
                // CEN and Cz share one fixed table. A region outside 1 to 8 leaves the inner
                // switch and reaches the final return of 0.
                case Pelvilor.DataModel.CountryCode.Cz:

                    switch (region)
                    {
                        case 1:
                            return 700;     
                        case 2:
                            return 1000;    
                        case 3:
                            return 1500;    
                        case 4:
                            return 2000;    
                        case 5:
                            return 2500;    
                        case 6:
                            return 3000;    
                        case 7:
                            return 4000;    
                        case 8:
                            return 4000;    

                    }

                    break;

                case Pelvilor.DataModel.CountryCode.Sk:

                    switch (region)
                    {
                        case 1:
                            // Example: A = 400 gives (0.454 + 400/970) * 1000 = 866.37, rounded to
                            // 866.
                            return Math.Round((0.454 + (A / 970.0)) * 1000.0,0);   
                        case 2:
                            // Example: A = 400 gives (0.425 + 400/505) * 1000 = 1217.08, rounded
                            // to 1217.
                            return Math.Round((0.425 + (A / 505.0)) * 1000.0,0);   
                        case 3:
                            return Math.Round((0.454 + (A / 970.0)) * 1000.0, 0); 
                        case 4:
                            // Example: A = 400 gives (0.716 + 400/430) * 1000 = 1646.23, rounded
                            // to 1646.
                            return Math.Round((0.716 + (A / 430.0)) * 1000.0, 0);  
                        case 5:
                            return Math.Round((0.934 + (A / 315.0)) * 1000.0, 0);  

                    }

                    break;

                case Pelvilor.DataModel.CountryCode.De:

                    switch (region)
                    {
                        case 1:
                            // The Max sets a floor. Example: A = 150 gives 1.05 - 1.4 = -0.35, so
                            // 0.7 is used and the result is 700.
                            return Math.Round(Math.Max((0.007 * A) - 1.4, 0.7) * 1000.0, 0);  
                        case 2:
                            return 900;   
                        case 3:
                            // Example: A = 150 gives 0.9 - 0.6 = 0.3, which is below the 1.2
                            // floor, so the result is 1200. The linear term takes over only above
                            // A = 300.
                            return Math.Round(Math.Max((0.006 * A) - 0.6, 1.2) * 1000.0, 0);  
                        case 4:
                            return 1600;  
                        case 5:
                            // The exponential never falls below 2000. At A = 0 it gives 0.93, so 2
                            // is used.
                            return Math.Round(Math.Max(0.93 * Math.Pow(Math.E, 0.00134 * A), 2) * 1000.0, 0);  

                    }

                    break;

                case Pelvilor.DataModel.CountryCode.Pl:

                    switch (region)
                    {
                        // Because default is stacked with the listed cases, every region returns
                        // 1000, including 0 and negative values, so Pl never reaches the final
                        // return.
                        case 1:
                        case 2:
                        case 3:
                        default:
                            return 1000;

                    }

            }

            // Reached by CEN, Cz, Sk and De regions that have no case, and by any country without
            // a branch.
            return 0.0;
        }

        /// <summary>
        /// Altitude must be assigned before GetSk runs, because the load is computed from
        /// snowData.Altitude. If the order were swapped, the load would use whatever altitude the
        /// object held before. Cesl is keyed by RegionAcc, while Sk is keyed by Region.
        /// </summary>
        public void SetDefault(SnowLoad snowData)
        {
            snowData.Cesl = GetCesl(snowData.RegionAcc);
            snowData.Altitude = GetAltitude();
            snowData.Sk = GetSk(snowData.Region, snowData.Altitude);
        }

        #endregion
    }
}
