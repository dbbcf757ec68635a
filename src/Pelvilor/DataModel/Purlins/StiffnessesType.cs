/*
 * Stiffness choices: Full, Effective and EffectiveD take 0 to 2 with aliases, then powers of two
 * mixed with implicit values.
 */
namespace Pelvilor.DataModel.Purlins
{
    public enum StiffnessesType
    {
        Full,     Effective,  EffectiveD,
        Gross = Full,
        FullyEffective = Full,
        Reduced = EffectiveD,
        Positive = Effective,
        TorsionalBendingStiffness = 4,
        WithFixtureDeflection = 8,
        AfterReleasing = 16,
        /// <summary>
        /// UserInput follows AfterReleasing, so it is 17; Deformation follows qz and is 65.
        /// </summary>
        UserInput,
        NonCracked = 32,
        qz = 64,
        Deformation,
        Mean,
        postStressPhase,
        EffectProposed
    }
}
