using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionCheckCHN.Calculators.Anchors
{
    /// <summary>
    /// The anchor checks the Chinese code's anchor calculator offers.
    /// </summary>
    public interface IAnchorCalculatorCHN : IAnchorCalculator, ICommonAnchorChecks, ILeverArmAnchorChecks, IStandOffAnchorCommonChecks, ISteelInteractionChecks, IConcreteInteractionChecks
    {
    }
}
