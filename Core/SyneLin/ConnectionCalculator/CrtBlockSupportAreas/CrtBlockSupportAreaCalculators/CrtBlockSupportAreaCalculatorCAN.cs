namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators
{
    /// <summary>
    /// The bearing area under a base plate by CSA S16 and A23.3 10.8: the concrete bears on the plate's own area.
    /// </summary>
    public class CrtBlockSupportAreaCalculatorCAN : CrtBlockSupportAreaCalculatorBase
    {
        public override double GetOffset(OffsetCalcInputData data)
        {
            return 0;
        }
    }
}
