/*
 * Numbers the stability restraint options; None is 4, not 0, and the aliases below reuse the
 * values 2 and 3.
 */
namespace Pelvilor.DataModel
{
    public enum StabilityRestriction
    {
        /// <summary>
        /// Restrained is 0 and is the default value.
        /// </summary>
        Restrained,
        NonRestrained,
        PanelsPUR_PIR,
        PanelsMW,
        None,
        /// <summary>
        /// NoRestrictionPositiveSandwich and ShearBearing equal PanelsPUR_PIR (2), so a switch
        /// cannot list them as separate cases.
        /// </summary>
        NoRestrictionPositiveSandwich = PanelsPUR_PIR,
        ShearBearing = PanelsPUR_PIR,
        DisplacementBending = PanelsMW,
        /// <summary>
        /// Left implicit, this would follow DisplacementBending = 3 and take 4, the value of None;
        /// None + 1 = 5 continues the count after None.
        /// </summary>
        C_by_sheeting = None + 1,
        LatError,
        FEM,
        Distorsion,
        Lateral,
        SandwichPanel,
        SelfStabilityEffect,
        IntermediateBracing,
        Both,
        HorizontalStable,
        Purline,
        DoubleMW,
        Rk0,
        PartiallyRestricted,
        At1Flange,
        Stability,
        Sls,
        AllSupportedPurlin,
        Common,
        Full,
        LateralBuckling,
        Partial,
        x,
        /// <summary>
        /// These eight members share a line but number one apiece, from AC = 28 to Uninvolved = 35.
        /// </summary>
        AC, ContinuousElement, HighSandwihPanel, IntoDetail, LiteSandwichPanel, Stress, System, Uninvolved,
        SupportAndCompression,
        Top,
        Bottom,
        Reduced,
        Wind,
        Uplift,
        UnitedRestraining,
        NonRestrainedSW2,
        NonRestrainedSW3,
        FixedUnitedGirth
    }
}
