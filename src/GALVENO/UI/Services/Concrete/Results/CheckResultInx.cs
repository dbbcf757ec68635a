/*
 * Indexes check results by position, so None is 0. The overall check and the per-topic checks
 * follow, then capacity and deflection, then numbered sub-values for each topic. The fatigue,
 * brittle-failure, stress-split and fire entries come after those.
 */
namespace GALVENO.UI.Services.Concrete.Results
{
    public enum CheckResultInx
    {
        None,
        OverallCheck,
        Capacity,
        Response,
        Shear,
        Torsion,
        Interaction,
        StressLimitation,
        CrackWidth,
        Detailing,
        CapacityMyu,
        CapacityMzu,
        CapacityNu,
        Deflection,
        ShearValue1,
        ShearValue2,
        ShearValue3,
        TorsionValue1,
        TorsionValue2,
        TorsionValue3,
        InteractionValue1,
        InteractionValue2,
        CrackWidthValue1,
        CrackWidthValue2,
        CrackWidthValue3,
        CrackWidthValue4,
        StressLimitationValue1,
        StressLimitationValue2,
        StressLimitationValue3,
        StressLimitationValue4,
        Fatigue,
        BrittleFailure,
        StressLimitationConcrete,
        StressLimitationReinforcement,
        StressLimitationTendon,
        FireResistance,
        /// <summary>
        /// TorsionValue4 has the value 36, not the 20 that would follow TorsionValue3, because
        /// members are numbered by their position.
        /// </summary>
        TorsionValue4
    }
}
