using System;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The Indian code's hole kinds and their reductions (IS 800 10.2.1, 10.3.4, 10.4.3).
    /// </summary>
    public static class UtilIS
    {
        /// <summary>
        /// The kind of a bolt's hole: a slot is short up to max(1.33 d, d + 10 mm) long, else long; a
        /// round hole is oversize beyond the standard clearance (2 mm up to M24, 3 mm above).
        /// </summary>
        public static BoltHoleType GetBoltHoleSizeType(IConnector connector, double maxHoleFactor)
        {
            double d = connector.Properties.Diameter, d0 = connector.Properties.BoreHole;
            if (maxHoleFactor > 1.0)
            {
                return maxHoleFactor * d0 <= Math.Max(1.33 * d, d + 0.01) ? BoltHoleType.ShortSlotted : BoltHoleType.Slotted;
            }
            return d0 - d > (d <= 0.024 ? 0.002 : 0.003) + 1e-6 ? BoltHoleType.OversizeRound : BoltHoleType.Standard;
        }

        /// <summary>The bearing reduction of a hole: 0.7 for an oversize or short slotted one, 0.5 for a long slot.</summary>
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
    }
}
