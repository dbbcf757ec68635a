using System;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckAUS.Utility
{
    /// <summary>
    /// AS 4100 values the Australian calculators look up.
    /// </summary>
    public static class AUSUtil
    {
        /// <summary>
        /// A bolt's core area Ac from its tensile stress area: the ratio of AS 4100 Table 9.3.1's
        /// metric coarse threads (M20: 225 / 245 mm2).
        /// </summary>
        public static double GetConnectorCoreArea(double tensileStressArea)
        {
            return tensileStressArea * 225.0 / 245.0;
        }

        /// <summary>
        /// The minimum bolt tension Nti of a fully tensioned bolt (AS 4100 Table 15.2.2.2: M16 95,
        /// M20 145, M24 210, M30 335, M36 490 kN); other sizes take 0.7 fuf As.
        /// </summary>
        public static double GetMinimumPreBoltTension(IConnector connector)
        {
            switch ((int)Math.Round(connector.Properties.Diameter * 1000.0))
            {
                case 16: return 95e3;
                case 20: return 145e3;
                case 24: return 210e3;
                case 30: return 335e3;
                case 36: return 490e3;
                default: return 0.7 * connector.Properties.fu * connector.Properties.ConnectorTensileArea;
            }
        }

        /// <summary>A plate's yield and tensile strengths for its thickness.</summary>
        public static PlateMaterialStrength GetPlateMaterialStrength(IOpenPlate plate)
        {
            var steel = plate.Material as IMatSteel;
            return new PlateMaterialStrength(steel?.GetFy(plate.Thickness) ?? 0.0, steel?.GetFu(plate.Thickness) ?? 0.0);
        }
    }
}
