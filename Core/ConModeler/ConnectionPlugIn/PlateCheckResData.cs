namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of one plate of a connection: its name (COL, G, FBn, CLn, FIN, IP), material,
    /// thickness, the highest stress and plastic strain, and whether it passed.
    /// </summary>
    public class PlateCheckResData
    {
        public string Name { get; set; }

        public string MaterialName { get; set; }

        public double Thickness { get; set; }

        public double MaxStress { get; set; }

        public double MaxStrain { get; set; }

        public bool CheckStatus { get; set; }
    }
}
