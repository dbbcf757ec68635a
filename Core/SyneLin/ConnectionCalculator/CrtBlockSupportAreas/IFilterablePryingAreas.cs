namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
    /// <summary>
    /// A code's bearing area rule that keeps, of the contact regions, only those holding the
    /// compression centre (prying areas elsewhere do not bear). No code's rule in the build does.
    /// </summary>
    public interface IFilterablePryingAreas
    {
        void FilterCompressedRegionsContainingCompressionCenter(CrtBlockSupportAreaCalculatorData data);
    }
}
