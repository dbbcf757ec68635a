namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators
{
    /// <summary>
    /// The bearing area under a base plate by GB 50017 and GB 50010: the concrete's design strength fc = fck / 1.4.
    /// </summary>
    public class CrtBlockSupportAreaCalculatorCHN : CrtBlockSupportAreaCalculatorBase
    {
        public override double GetOffset(OffsetCalcInputData data)
        {
            return Cantilever(data, data.CrtBlockFck / 1.4);
        }
    }
}
