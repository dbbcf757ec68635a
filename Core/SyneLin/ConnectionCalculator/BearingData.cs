namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The values of a bolt's bearing check (EN 1993-1-8 Table 3.4) that its report shows.
    /// </summary>
    public class BearingData
    {
        public double D_fbrd { get; set; }

        public double d0 { get; set; }

        public double Th_fbrd { get; set; }

        public double K1 { get; set; }

        public double Alpha_b { get; set; }

        public double Fu { get; set; }

        public bool SlottedHole { get; set; }

        public double Kt { get; set; }

        public double BearingEdgeDist_e1_EN { get; set; }

        public double BearingEdgeDist_e2_EN { get; set; }

        public double BearingInterDist_p1_EN { get; set; }

        public double BearingInterDist_p2_EN { get; set; }

        public bool ApplyBearingCheck { get; set; }
    }
}
