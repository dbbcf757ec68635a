using System;
using SyneLin.ConnectionCalculator.Utils;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The Chinese code's bolt values (GB 50017-2017 Tables 4.4.6 and 11.4.2-2): the design tensile
    /// and shear strengths of a bolt by its grade, and the pretension of high-strength bolts.
    /// </summary>
    public static class UtilCHN
    {
        private static readonly string[] Sizes = { "16", "20", "22", "24", "27", "30" };

        /// <summary>ftb: 170 MPa (grade 4.6/4.8), 210 (5.6), 400 (8.8), 500 (10.9).</summary>
        public static double GetBoltTensileStrength(double fu)
        {
            return fu >= 1.0e9 - 1 ? 500e6 : fu >= 8.0e8 - 1 ? 400e6 : fu >= 5.0e8 - 1 ? 210e6 : 170e6;
        }

        /// <summary>fvb: 140 MPa (grade 4.6/4.8), 190 (5.6), 320 (8.8), 310 (10.9).</summary>
        public static double GetBoltShearStrength(double fu)
        {
            return fu >= 1.0e9 - 1 ? 310e6 : fu >= 8.0e8 - 1 ? 320e6 : fu >= 5.0e8 - 1 ? 190e6 : 140e6;
        }

        /// <summary>The pretension P (N) of high-strength bolts by grade (8.8, 10.9) and size (M16 to M30).</summary>
        public static GenericTable<double> InitializeBoltPretensionForcesTable()
        {
            var table = new GenericTable<double>();
            double[] p88 = { 80e3, 125e3, 150e3, 175e3, 230e3, 280e3 };
            double[] p109 = { 100e3, 155e3, 190e3, 225e3, 290e3, 355e3 };
            for (int i = 0; i < Sizes.Length; i++)
            {
                table.Add("8.8", Sizes[i], p88[i]);
                table.Add("10.9", Sizes[i], p109[i]);
            }
            return table;
        }

        /// <summary>The bolt's pretension from the table; false for a grade or size it does not hold.</summary>
        public static bool GetBoltPretensionForce(IConnector connector, GenericTable<double> table, out double pretension)
        {
            string grade = connector.Properties.fu >= 1.0e9 - 1 ? "10.9" : "8.8";
            string size = ((int)Math.Round(connector.Properties.Diameter * 1000.0)).ToString();
            return table.TryGetValue(grade, size, out pretension);
        }

        /// <summary>k of a friction joint's slip resistance: 1.0 in round holes, 0.85 in short slots, 0.7 in long ones.</summary>
        public static double GetShearResistanceReductionFactor(IConnector connector)
        {
            double s = connector.GetMaxSlottedHoleSizeFactor();
            if (s <= 1.0)
            {
                return 1.0;
            }
            double d = connector.Properties.Diameter;
            return s * connector.Properties.BoreHole <= Math.Max(1.33 * d, d + 0.01) ? 0.85 : 0.7;
        }
    }
}
