namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// One weld material used in a connection: its name and the values its welds' resistance takes.
    /// </summary>
    public class WeldInfoResDataInfo
    {
        public string Name { get; set; }

        public double MaterialFu { get; set; }

        public double BetaW { get; set; }

        public double GammaM2 { get; set; }

        public double EquivalentStressResistance { get; set; }

        public double SigmaPerpendicularResistance { get; set; }
    }
}
