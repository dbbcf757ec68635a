namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation;

using CI;

/// <summary>
/// Class represents the ellipse used in bearing calculation.
/// </summary>
internal class BearingEllipse
{
    public double MinorSemiAxisLength { get; set; }

    public double MayorSemiAxisLength { get; set; }

    /// <summary>
    /// Calculates the distance to the given angle
    /// </summary>
    /// <param name="theta">Rotation angle of the ellipse (radians).</param>
    /// <returns>Distance to point on ellipse.</returns>
    public double GetDistanceToPointOnEllipse(double theta)
    {
        // Radius of the ellipse at angle theta measured from the major axis, e.g. axes 3 and 2 at
        // theta 0 give 3, at 90 degrees give about 3*0 + 2 = 2.
        return System.Math.Sqrt(MayorSemiAxisLength.Squared() * System.Math.Cos(theta).Squared() + MinorSemiAxisLength.Squared() * System.Math.Sin(theta).Squared());
    }
}
