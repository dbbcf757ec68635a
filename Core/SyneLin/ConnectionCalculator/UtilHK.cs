using System;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The Hong Kong code's strengths of bolts and plates (Code of Practice for the Structural Use of
    /// Steel 2011, as BS 5950-1): bolts' shear, tension and bearing strengths by grade, plates'
    /// bearing strength, and the hole reductions.
    /// </summary>
    public static class UtilHK
    {
        /// <summary>ps, pt or pbb (Pa) of the bolt's grade: 4.6 160/240/460, 8.8 375/560/1000, 10.9 400/700/1300 MPa.</summary>
        public static double GetSpecificBoltMaterialProperty(ConnectorProperties properties, string property)
        {
            string grade = properties.GradeName ?? properties.BoltAssemblyName ?? string.Empty;
            double[] strengths = grade.Contains("10.9") ? new[] { 400e6, 700e6, 1300e6 } : grade.Contains("8.8") ? new[] { 375e6, 560e6, 1000e6 } : new[] { 160e6, 240e6, 460e6 };
            switch (property)
            {
                case "Ps": return strengths[0];
                case "Pt": return strengths[1];
                case "Pbb": return strengths[2];
                default: throw new ArgumentOutOfRangeException(nameof(property), property, null);
            }
        }

        /// <summary>A plate's bearing strength pbs = 0.67 (Us + py); false for a material that is no steel.</summary>
        public static bool GetPlateBearingStrength(IMaterial material, out double bearingStrength)
        {
            bearingStrength = 0.0;
            if (material is IMatSteel steel)
            {
                bearingStrength = 0.67 * (steel.fu + steel.fy);
                return true;
            }
            return false;
        }

        /// <summary>kbs: 1.0 in standard holes, 0.7 in oversized or short slotted ones, 0.5 in long slotted ones.</summary>
        public static double GetBearingResistanceReductionFactor(IConnector connector, IOpenPlate plate)
        {
            switch (connector.GetSlottedHoleByPlateId(plate.UniqueId).GetHoleType())
            {
                case BoltHoleType.OversizeRound:
                case BoltHoleType.ShortSlotted:
                    return 0.7;
                case BoltHoleType.Slotted:
                    return 0.5;
                default:
                    return 1.0;
            }
        }

        /// <summary>
        /// Ks of a preloaded bolt by its longest slot (as a multiple of its hole): 1.0 in round holes,
        /// 0.85 in short slots (up to max(1.33 d, d + 10 mm)), 0.6 in long ones.
        /// </summary>
        public static double GetShearResistanceReductionFactor(IConnector connector)
        {
            double s = connector.GetMaxSlottedHoleSizeFactor();
            if (s <= 1.0)
            {
                return 1.0;
            }
            double d = connector.Properties.Diameter;
            return s * connector.Properties.BoreHole <= Math.Max(1.33 * d, d + 0.01) ? 0.85 : 0.6;
        }

        /// <summary>A preloaded bolt's proof stress by the grade in its name: 8.8 600 MPa, 10.9 830 MPa.</summary>
        public static double GetPreBoltMinProofLoad(string name)
        {
            name ??= string.Empty;
            return name.Contains("10.9") ? 830e6 : 600e6;
        }
    }
}
