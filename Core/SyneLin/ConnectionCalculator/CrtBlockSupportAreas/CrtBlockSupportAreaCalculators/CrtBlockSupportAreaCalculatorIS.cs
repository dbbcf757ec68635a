namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators
{
    /// <summary>
    /// The bearing area under a base plate by IS 800 7.4.1: the bearing strength 0.45 fck, gamma_m0 = 1.1.
    /// </summary>
    public class CrtBlockSupportAreaCalculatorIS : CrtBlockSupportAreaCalculatorBase
    {
        public override double GetOffset(OffsetCalcInputData data)
        {
            return Cantilever(data, 0.45 * data.CrtBlockFck / 1.1);
        }
    }
}
