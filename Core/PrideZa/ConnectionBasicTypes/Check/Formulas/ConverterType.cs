namespace PrideZa.ConnectionBasicTypes.Check.Formulas
{
    /// <summary>
    /// The kind of value a formula writes, which picks its unit converter.
    /// </summary>
    public enum ConverterType
    {
        NoUnit,
        Force,
        Stress,
        Area,
        Length,
        Thickness,
        Angle,
        CheckValue,
        Moment,
        Temperature,
        FixedWidth
    }
}
