namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation;

/// <summary>
/// represents data class for bearing geometry calculation constraints.
/// </summary>
public class BearingCalculationConstraintsEN
{
    /// <summary>
    /// Gets or sets the e1 limit angle.
    /// </summary>
    public double LimitAngleE1 { get; set; }

    /// <summary>
    /// Gets or sets the e2 limit angle.
    /// </summary>
    public double LimitAngleE2 { get; set; }

    /// <summary>
    /// Gets or sets the distance to limit angle.
    /// </summary>
    public double LimitDistance { get; set; }
}
