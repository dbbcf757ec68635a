namespace PurlinChecks
{
    /// <summary>
    /// Builds the bolted joints of the mezzanine floor. What the controller's girder torsion reads
    /// of a built joint: the lengths of the connected floor beams, the eccentricity of the second
    /// beam and the distance of the beams' load line from the girder's main axis (m).
    /// </summary>
    internal sealed class BoltGaugeCalculator
    {
        internal sealed class ConnectionBuildInput
        {
            public double Beam1Length { get; set; }

            public double Beam2Length { get; set; }

            public double Beam2Eccentricity { get; set; }

            public double DistToMainAxis { get; set; }
        }
    }
}
