/*
 * Fills the two coefficient tables Phi0 and Phi90, inherited from the base class, when an instance
 * is constructed, and adds nothing to them afterwards. Each table maps a zone key to a WLTRegion,
 * which the static helper Region builds by storing a list of rows in its Cpe10 collection. Every
 * row is a two-element array of pitch then coefficient. Each zone lists ten rows in ascending
 * pitch order from -45 to 75.
 */
namespace Pelvilor.DataModel.Wind
{
    /// <summary>
    /// External pressure coefficients Cpe10 of duopitch roofs, rows keyed by the pitch in degrees
    /// (-45 to 75), for the wind at 0 (zones F to J) and at 90 degrees (zones F to I). Where the
    /// 0 degree table gives a suction and a pressure value, the "minus" zone holds the second one.
    /// </summary>
    public class WindLoadTableCoefficientOfExternalPressureForSaddleRoofs : WindLoadTableCoefficientOfExternalPressureForSaddleRoofsBase
    {
        public WindLoadTableCoefficientOfExternalPressureForSaddleRoofs()
        {
            this.Phi0 = new WLTTypeRoof();
            // Example: zone F with the wind at 0 degrees and a 15 degree pitch gives -0.9, while
            // the matching Fminus row below gives 0.2 for the same pitch.
            this.Phi0.Regions.Add(TypeRegion.F, Region(new[] { -45d, -0.6 }, new[] { -30d, -1.1 }, new[] { -15d, -2.5 }, new[] { -5d, -2.3 }, new[] { 5d, -1.7 }, new[] { 15d, -0.9 }, new[] { 30d, -0.5 }, new[] { 45d, 0.0 }, new[] { 60d, 0.7 }, new[] { 75d, 0.8 }));
            this.Phi0.Regions.Add(TypeRegion.G, Region(new[] { -45d, -0.6 }, new[] { -30d, -0.8 }, new[] { -15d, -1.3 }, new[] { -5d, -1.2 }, new[] { 5d, -1.2 }, new[] { 15d, -0.8 }, new[] { 30d, -0.5 }, new[] { 45d, 0.0 }, new[] { 60d, 0.7 }, new[] { 75d, 0.8 }));
            this.Phi0.Regions.Add(TypeRegion.H, Region(new[] { -45d, -0.8 }, new[] { -30d, -0.8 }, new[] { -15d, -0.9 }, new[] { -5d, -0.8 }, new[] { 5d, -0.6 }, new[] { 15d, -0.3 }, new[] { 30d, -0.2 }, new[] { 45d, 0.0 }, new[] { 60d, 0.7 }, new[] { 75d, 0.8 }));
            this.Phi0.Regions.Add(TypeRegion.I, Region(new[] { -45d, -0.7 }, new[] { -30d, -0.6 }, new[] { -15d, -0.5 }, new[] { -5d, 0.2 }, new[] { 5d, -0.6 }, new[] { 15d, -0.4 }, new[] { 30d, -0.4 }, new[] { 45d, -0.2 }, new[] { 60d, -0.2 }, new[] { 75d, -0.2 }));
            this.Phi0.Regions.Add(TypeRegion.J, Region(new[] { -45d, -1.0 }, new[] { -30d, -0.8 }, new[] { -15d, -0.7 }, new[] { -5d, 0.2 }, new[] { 5d, 0.2 }, new[] { 15d, -1.0 }, new[] { 30d, -0.5 }, new[] { 45d, -0.3 }, new[] { 60d, -0.3 }, new[] { 75d, -0.3 }));
            this.Phi0.Regions.Add(TypeRegion.Fminus, Region(new[] { -45d, -0.6 }, new[] { -30d, -1.1 }, new[] { -15d, -2.5 }, new[] { -5d, -2.3 }, new[] { 5d, 0.0 }, new[] { 15d, 0.2 }, new[] { 30d, 0.7 }, new[] { 45d, 0.7 }, new[] { 60d, 0.7 }, new[] { 75d, 0.8 }));
            this.Phi0.Regions.Add(TypeRegion.Gminus, Region(new[] { -45d, -0.6 }, new[] { -30d, -0.8 }, new[] { -15d, -1.3 }, new[] { -5d, -1.2 }, new[] { 5d, 0.0 }, new[] { 15d, 0.2 }, new[] { 30d, 0.7 }, new[] { 45d, 0.7 }, new[] { 60d, 0.7 }, new[] { 75d, 0.8 }));
            this.Phi0.Regions.Add(TypeRegion.Hminus, Region(new[] { -45d, -0.8 }, new[] { -30d, -0.8 }, new[] { -15d, -0.9 }, new[] { -5d, -0.8 }, new[] { 5d, 0.0 }, new[] { 15d, 0.2 }, new[] { 30d, 0.4 }, new[] { 45d, 0.6 }, new[] { 60d, 0.7 }, new[] { 75d, 0.8 }));
            this.Phi0.Regions.Add(TypeRegion.Iminus, Region(new[] { -45d, -0.7 }, new[] { -30d, -0.6 }, new[] { -15d, -0.5 }, new[] { -5d, -0.6 }, new[] { 5d, -0.6 }, new[] { 15d, 0.0 }, new[] { 30d, 0.0 }, new[] { 45d, 0.0 }, new[] { 60d, -0.2 }, new[] { 75d, -0.2 }));
            this.Phi0.Regions.Add(TypeRegion.Jminus, Region(new[] { -45d, -1.0 }, new[] { -30d, -0.8 }, new[] { -15d, -0.7 }, new[] { -5d, -0.6 }, new[] { 5d, -0.6 }, new[] { 15d, 0.0 }, new[] { 30d, 0.0 }, new[] { 45d, 0.0 }, new[] { 60d, -0.3 }, new[] { 75d, -0.3 }));
            this.Phi90 = new WLTTypeRoof();
            this.Phi90.Regions.Add(TypeRegion.F, Region(new[] { -45d, -1.4 }, new[] { -30d, -1.5 }, new[] { -15d, -1.9 }, new[] { -5d, -1.8 }, new[] { 5d, -1.6 }, new[] { 15d, -1.3 }, new[] { 30d, -1.1 }, new[] { 45d, -1.1 }, new[] { 60d, -1.1 }, new[] { 75d, -1.1 }));
            this.Phi90.Regions.Add(TypeRegion.G, Region(new[] { -45d, -1.2 }, new[] { -30d, -1.2 }, new[] { -15d, -1.2 }, new[] { -5d, -1.2 }, new[] { 5d, -1.3 }, new[] { 15d, -1.3 }, new[] { 30d, -1.4 }, new[] { 45d, -1.4 }, new[] { 60d, -1.2 }, new[] { 75d, -1.2 }));
            this.Phi90.Regions.Add(TypeRegion.H, Region(new[] { -45d, -1.0 }, new[] { -30d, -1.0 }, new[] { -15d, -0.8 }, new[] { -5d, -0.7 }, new[] { 5d, -0.7 }, new[] { 15d, -0.6 }, new[] { 30d, -0.8 }, new[] { 45d, -0.9 }, new[] { 60d, -0.8 }, new[] { 75d, -0.8 }));
            this.Phi90.Regions.Add(TypeRegion.I, Region(new[] { -45d, -0.9 }, new[] { -30d, -0.9 }, new[] { -15d, -0.8 }, new[] { -5d, -0.6 }, new[] { 5d, -0.6 }, new[] { 15d, -0.5 }, new[] { 30d, -0.5 }, new[] { 45d, -0.5 }, new[] { 60d, -0.5 }, new[] { 75d, -0.5 }));
        }

        /// <summary>
        /// The params array lets each caller list its rows inline, and each inner array is read as
        /// pitch then coefficient.
        /// </summary>
        private static WLTRegion Region(params double[][] rows)
        {
            var region = new WLTRegion();
            // All rows go in through one AddValues call, in the order the caller wrote them.
            region.Cpe10.AddValues(rows);
            return region;
        }
    }
}
