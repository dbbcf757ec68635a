using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.QuaroMex.Calculators.Anchors
{
    /// <summary>
    /// The anchor checks the Indian code's anchor calculator offers.
    /// </summary>
    public interface IAnchorCalculatorIS : IAnchorCalculator, ICommonAnchorChecks, ILeverArmAnchorChecks, IHiltiChecks, IStandOffAnchorCommonChecks, ISteelInteractionChecks, IConcreteInteractionChecks
    {
    }
}
