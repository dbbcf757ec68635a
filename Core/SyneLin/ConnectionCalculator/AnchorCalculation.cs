namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The values of an anchor's concrete cone check (EN 1992-4 7.2.1.4) that its report shows.
    /// </summary>
    public class AnchorCalculation
    {
        public double Acn { get; set; }

        public double Ac0 { get; set; }

        public double N0rkc { get; set; }

        public double Psis { get; set; }

        public double GammaC { get; set; }

        public double GammaInstN { get; set; }

        public double NrkcRare { get; set; }

        public double Heff { get; set; }
    }
}
