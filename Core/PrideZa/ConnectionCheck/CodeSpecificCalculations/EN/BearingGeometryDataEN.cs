using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN
{
    /// <summary>
    /// A pin's end and edge distances (to the hole's centre) in one plate it passes through, as
    /// EN 1993-1-8 Table 3.9 measures them: e1 along the force, e2 across it.
    /// </summary>
    public class BearingGeometryDataEN
    {
        public IOpenPlate RelatedPlate { get; set; }

        public double BoltEdgeDist_e1 { get; set; }

        public double BoltEdgeDist_e2 { get; set; }
    }
}
