namespace PurlinChecks
{
    /// <summary>Geometry of a built mezzanine floor joint.</summary>
    internal static class Calc
    {
        /// <summary>Distance of the floor beams' load line from the girder's main axis (m).</summary>
        internal static double GetDistToMainAxis(BoltGaugeCalculator.ConnectionBuildInput input) => input.DistToMainAxis;
    }
}
