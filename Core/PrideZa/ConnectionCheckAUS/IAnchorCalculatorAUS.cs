using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionCheckAUS
{
    /// <summary>
    /// The anchor checks the Australian code's anchor calculator offers.
    /// </summary>
    public interface IAnchorCalculatorAUS : IAnchorCalculator, ICommonAnchorChecks, ILeverArmAnchorChecks, IHiltiChecks, IStandOffAnchorCommonChecks, ISteelInteractionChecks, IConcreteInteractionChecks
    {
    }
}
