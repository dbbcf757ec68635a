namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators
{
    /// <summary>
    /// The bearing area under a base plate by EN 1993-1-8 6.2.5: fjd = beta_j fck / gamma_c with beta_j = 2/3 and gamma_c = 1.5, gamma_M0 = 1.0.
    /// </summary>
    public class CrtBlockSupportAreaCalculatorEN : CrtBlockSupportAreaCalculatorBase
    {
        public override double GetOffset(OffsetCalcInputData data)
        {
            return Cantilever(data, 2.0 / 3.0 * data.CrtBlockFck / 1.5);
        }
    }
}
