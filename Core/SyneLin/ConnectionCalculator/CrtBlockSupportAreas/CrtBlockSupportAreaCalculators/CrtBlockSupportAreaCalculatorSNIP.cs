namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators
{
    /// <summary>
    /// The bearing area under a base plate by SP 16.13330 and SP 63.13330: the concrete's design strength Rb = fck / 1.3.
    /// </summary>
    public class CrtBlockSupportAreaCalculatorSNIP : CrtBlockSupportAreaCalculatorBase
    {
        public override double GetOffset(OffsetCalcInputData data)
        {
            return Cantilever(data, data.CrtBlockFck / 1.3);
        }
    }
}
