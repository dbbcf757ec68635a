using System.Collections.Generic;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas
{
    /// <summary>
    /// The blow-out of the concrete side face at one edge in one load case: the tensioned anchors
    /// nearest to the edge, their tension, spacing, edge distances (c1 to this edge, c2 to the
    /// next), the tension's eccentricity and the projected side-face area (Ac,Nb).
    /// </summary>
    public class BlowOutAnchorsData
    {
        public int LoadCaseId { get; set; }

        public int BlowOutCriticalAnchorsCount { get; set; }

        public double BlowOutForce { get; set; }

        public double BlowOutSpacing { get; set; }

        public double BlowOutC1 { get; set; }

        public double BlowOutC2 { get; set; }

        public double BlowOutEccN { get; set; }

        public double BlowOutArea { get; set; }

        public IList<int> ListOfBlowOutAnchorIDs { get; set; }
    }
}
