namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators
{
    /// <summary>
    /// The bearing area under a base plate by AS 4100 and AS 3600 12.6: the concrete bears on the plate's own area.
    /// </summary>
    public class CrtBlockSupportAreaCalculatorAUS : CrtBlockSupportAreaCalculatorBase
    {
        public override double GetOffset(OffsetCalcInputData data)
        {
            return 0;
        }
    }
}
