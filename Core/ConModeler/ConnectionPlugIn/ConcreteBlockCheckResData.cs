namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of a concrete block under a base plate in one load case: the bearing areas, the
    /// stress on them and its resistance.
    /// </summary>
    public class ConcreteBlockCheckResData : BaseCheckResData
    {
        public double Aeff { get; set; }

        public double Aeff2 { get; set; }

        public double AverageStress { get; set; }

        public double Nsd { get; set; }

        public double Fck { get; set; }

        public double Fjd { get; set; }

        public string ConcreteGrade { get; set; }

        public double CrtBearingStrength { get; set; }

        public double EffAreaOffset { get; set; }

        public double UnityCheckStress { get; set; }

        public double AlphaCC { get; set; }

        public double Betaj { get; set; }

        public double GammaC { get; set; }

        public double Kj { get; set; }
    }
}
