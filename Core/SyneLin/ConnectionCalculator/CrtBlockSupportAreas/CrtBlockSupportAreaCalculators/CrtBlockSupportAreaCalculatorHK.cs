using System;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators
{
    /// <summary>
    /// The effective bearing area of a base plate under the Hong Kong code (as BS 5950-1 4.13.2.2):
    /// the concrete bears 0.6 fcu over the plate's footprint within c of the column, where
    /// tp = c sqrt(3 w / pyp), so c = tp sqrt(pyp / (3 * 0.6 fcu)).
    /// </summary>
    public class CrtBlockSupportAreaCalculatorHK : CrtBlockSupportAreaCalculatorBase
    {
        public static double GetOffsetHK(OffsetCalcInputData data)
        {
            return data.BasePlateThickness * Math.Sqrt(data.BasePlateFy / (3.0 * 0.6 * data.CrtBlockFck));
        }

        public override double GetOffset(OffsetCalcInputData data)
        {
            return GetOffsetHK(data);
        }
    }
}
