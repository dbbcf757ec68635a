namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators
{
    /// <summary>
    /// The bearing area under a base plate by AISC 360 J8 and Design Guide 1: the concrete bears on the plate's own area.
    /// </summary>
    public class CrtBlockSupportAreaCalculatorAISC : CrtBlockSupportAreaCalculatorBase
    {
        public override double GetOffset(OffsetCalcInputData data)
        {
            return 0;
        }
    }
}
