namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// Which maximum a unity check also updates besides the total one.
    /// </summary>
    public enum UnityCheckType
    {
        Total,
        Tension,
        Shear,
        Strength,
        StrengthPositive,
        Stability,
        Bending,
        BendingTorsion
    }
}
