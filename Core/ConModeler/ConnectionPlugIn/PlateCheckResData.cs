using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of one plate of a connection: its name (COL, G, FBn, CLn, FIN, IP), material,
    /// thickness, the highest stress and plastic strain, and whether it passed.
    /// </summary>
    public class PlateCheckResData : BaseCheckResData
    {
        public string MaterialName { get; set; }

        public double Thickness { get; set; }

        public double MaxStress { get; set; }

        public double MaxStrain { get; set; }

        /// <summary>
        /// The ids of the plates the check stands for (one plate's parts), empty for one plate.
        /// </summary>
        public IList<int> Items { get; set; } = new List<int>();

        public double ContactStress { get; set; }

        public double Gammaov { get; set; }

        public double GammaMfi { get; set; }

        public double Gammash { get; set; }

        public double MaterialDesignFy { get; set; }

        public double MaterialFy { get; set; }

        public double MaterialFyGammaOv { get; set; }

        public double ResSafetyFactor { get; set; }
    }
}
