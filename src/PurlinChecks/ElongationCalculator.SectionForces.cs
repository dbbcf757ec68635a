/*
 * Computes a bar's midspan section forces from a transverse load, taking the bending term as load
 * times span squared divided by a divisor chosen from the load cross-section type code.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using System;

namespace PurlinChecks
{
    internal sealed partial class ElongationCalculator : PurlinReportBase
    {
        /// <summary>
        /// Internal forces at midspan of a bar as a result of a transverse load on the bar
        /// </summary>
        public static SectionForces ComputeSectionForces(TalvedexSystem talvedexSystem, double rBearingLoad, double rSpan, int bTransverseLoadCrossSectionType, double rMSI_Me_MultiplierDA = 0)
        {
            double rDivisor;
            // Codes 0 to 4 each map to one divisor; any other code throws NotImplementedException
            // instead of returning forces.
            switch (bTransverseLoadCrossSectionType)
            {
                case 0:
                    rDivisor = 8;
                    break;
                case 1:
                    rDivisor = 32;
                    break;
                case 2:
                    rDivisor = 90;
                    break;
                case 3:
                    rDivisor = 151;
                    break;
                case 4:
                    rDivisor = 242;
                    break;
                default:
                    throw new NotImplementedException();
            }
            // For example, type 0 with load 2 and span 6 gives 2 * 6 * 6 / 8 = 9, placed at span /
            // 2 = 3.
            return new SectionForces(rSpan / 2, false, true, rBearingLoad * rSpan * rSpan / rDivisor, 0, 0, rMSI_Me_MultiplierDA);
        }
    }
}
