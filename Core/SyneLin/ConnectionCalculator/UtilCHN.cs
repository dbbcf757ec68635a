using System;
using System.Collections.Generic;
using SyneLin.Connections.Model;
using SyneLin.MprlModel.Material.CHN;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The Chinese code's values for bolted and welded joints (GB 50017-2017): bolts' design strengths,
    /// high-strength bolts' pretension, the slip reduction of slotted holes and the fillet welds' beta_f.
    /// </summary>
    public static class UtilCHN
    {
        /// <summary>The bolt's grade by its ultimate strength fu (Pa): 4.6, 5.6, 8.8 or 10.9.</summary>
        private static int GetGradeIndex(double fu)
        {
            return fu < 450e6 ? 0 : fu < 650e6 ? 1 : fu < 900e6 ? 2 : 3;
        }

        /// <summary>f_t^b (Pa) of Table 4.4.6 by the bolt's fu: 4.6 170, 5.6 210, 8.8 400, 10.9 500 MPa.</summary>
        public static double GetBoltTensileStrength(double fu)
        {
            return new[] { 170e6, 210e6, 400e6, 500e6 }[GetGradeIndex(fu)];
        }

        /// <summary>f_v^b (Pa) of Table 4.4.6 by the bolt's fu: 4.6 140, 5.6 190, 8.8 320, 10.9 310 MPa.</summary>
        public static double GetBoltShearStrength(double fu)
        {
            return new[] { 140e6, 190e6, 320e6, 310e6 }[GetGradeIndex(fu)];
        }

        /// <summary>The pretension P (N) of high-strength bolts of grades 8.8 and 10.9, M16 to M30 (Table 11.4.2-2).</summary>
        public static GenericTable<double> InitializeBoltPretensionForcesTable()
        {
            var table = new GenericTable<double>();
            double[] diameters = { 0.016, 0.020, 0.022, 0.024, 0.027, 0.030 };
            double[] grade88 = { 80e3, 125e3, 150e3, 175e3, 230e3, 280e3 };
            double[] grade109 = { 100e3, 155e3, 190e3, 225e3, 290e3, 355e3 };
            for (int i = 0; i < diameters.Length; i++)
            {
                table.Add("8.8", diameters[i], grade88[i]);
                table.Add("10.9", diameters[i], grade109[i]);
            }
            return table;
        }

        /// <summary>The pretension of the connector by the grade in its grade or assembly name and its diameter; false where the table has none.</summary>
        public static bool GetBoltPretensionForce(IConnector connector, GenericTable<double> table, out double boltPretensionForce)
        {
            string name = connector.Properties.GradeName ?? connector.Properties.BoltAssemblyName ?? string.Empty;
            string grade = name.Contains("10.9") ? "10.9" : name.Contains("8.8") ? "8.8" : null;
            boltPretensionForce = 0.0;
            return grade != null && table.TryGetValue(grade, connector.Properties.Diameter, out boltPretensionForce);
        }

        /// <summary>
        /// k of the slip resistance 0.9 k nf mu P (11.4.2) by the connector's longest slot (as a multiple of its
        /// hole): 1.0 in round holes, 0.85 in short slots (up to 1.75 times the hole, Table 11.5.1), else 0.6
        /// (a long slot, the lower value as the load's direction to the slot is not known here).
        /// </summary>
        public static double GetShearResistanceReductionFactor(IConnector connector)
        {
            double s = connector.GetMaxSlottedHoleSizeFactor();
            return s <= 1.0 ? 1.0 : s <= 1.75 ? 0.85 : 0.6;
        }

        /// <summary>
        /// The angle (rad, 0 to pi/2) between the planes of the first two parts a weld joins when both are
        /// plates; otherwise the angle is left as it is.
        /// </summary>
        public static void GetFusionFaceAngle(IList<IWeldable> connectedParts, ref double alphaF)
        {
            if (connectedParts == null || connectedParts.Count < 2 || connectedParts[0] is not IPlate p1 || connectedParts[1] is not IPlate p2)
            {
                return;
            }
            var n1 = p1.LCS.AxisZ;
            var n2 = p2.LCS.AxisZ;
            double cos = Math.Abs(n1 | n2) / (n1.Magnitude * n2.Magnitude);
            alphaF = Math.Acos(Math.Min(1.0, cos));
        }

        /// <summary>
        /// beta_f of a fillet weld: 1.22 with its fusion faces at right angles under static loads (11.2.2),
        /// 1.0 under direct dynamic loads and for oblique fillet welds (11.2.3).
        /// </summary>
        public static double GetWeldBetaF(WeldLoadTypeCHN loadType, double alphaF)
        {
            return loadType == WeldLoadTypeCHN.Static && Math.Abs(alphaF - Math.PI / 2) < 1e-3 ? 1.22 : 1.0;
        }
    }
}
