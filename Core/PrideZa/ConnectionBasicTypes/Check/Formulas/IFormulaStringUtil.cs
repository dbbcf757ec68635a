namespace PrideZa.ConnectionBasicTypes.Check.Formulas
{
    /// <summary>
    /// Writes a formula's values in the user's units, with the units' labels.
    /// </summary>
    public interface IFormulaStringUtil
    {
        string ToStr(double value, ConverterType converterType);

        /// <summary>
        /// A coefficient (noUnit), else a force.
        /// </summary>
        string ToStr(double value, bool noUnit);

        string ForceUnitStr { get; }

        string StressUnitStr { get; }

        string AreaUnitStr { get; }

        string LengthUnitStr { get; }
    }
}
