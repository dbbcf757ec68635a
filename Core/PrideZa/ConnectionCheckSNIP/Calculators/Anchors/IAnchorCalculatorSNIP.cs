using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionCheckSNIP.Calculators.Anchors
{
    /// <summary>
    /// The anchor checks the Russian code's anchor calculator offers.
    /// </summary>
    public interface IAnchorCalculatorSNIP : IAnchorCalculator, ICommonAnchorChecks, ILeverArmAnchorChecks, IHiltiChecks, IStandOffAnchorCommonChecks, IStandOffAnchorInteractionChecksSNIP, ISteelInteractionChecks, IConcreteInteractionChecks
    {
    }
}
