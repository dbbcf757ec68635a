namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The strength of the welds of a connection that join one base metal strength.
    /// </summary>
    public class WeldInfoResDataInfo
    {
        public string Name { get; set; }

        public double MaterialFu { get; set; }

        public double BetaW { get; set; }

        public double EquivalentStressResistance { get; set; }

        public double SigmaPerpendicularResistance { get; set; }
    }
}
