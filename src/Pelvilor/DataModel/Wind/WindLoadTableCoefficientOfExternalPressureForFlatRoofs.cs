namespace Pelvilor.DataModel.Wind
{
    /// <summary>
    /// Each array added below is a {key, coefficient} row, and the key column depends on the edge
    /// type: SharpEdges uses the single key 1, WithAtics 0.025, 0.05 and 0.1, CurvedEdges 0.05, 0.1
    /// and 0.2, and MansardEdges 30, 45 and 60, each list given in rising key order.
    /// </summary>
    public class WindLoadTableCoefficientOfExternalPressureForFlatRoofs : WindLoadTableCoefficientOfExternalPressureForFlatRoofsBase
    {
        /// <summary>
        /// Each braced block gives the local region its own scope, which lets the same name be
        /// declared again for every key, and a region is filled completely before Regions.Add files
        /// it. In every row of this constructor Cpe1 is equal to Cpe10 or more negative, for
        /// example -2.5 against -1.8 for SharpEdges F.
        /// </summary>
        public WindLoadTableCoefficientOfExternalPressureForFlatRoofs()
        {
            // SharpEdges has one row per list, so each of its regions stores exactly one Cpe10 and
            // one Cpe1 value, both keyed 1.
            this.SharpEdges = new WLTTypeRoof();
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 1d, -1.8 });
                region.Cpe1.AddValues(
                    new[] { 1d, -2.5 });
                this.SharpEdges.Regions.Add(TypeRegion.F, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 1d, -1.2 });
                region.Cpe1.AddValues(
                    new[] { 1d, -2.0 });
                this.SharpEdges.Regions.Add(TypeRegion.G, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 1d, -0.7 });
                region.Cpe1.AddValues(
                    new[] { 1d, -1.2 });
                this.SharpEdges.Regions.Add(TypeRegion.H, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 1d, 0.2 });
                region.Cpe1.AddValues(
                    new[] { 1d, 0.2 });
                this.SharpEdges.Regions.Add(TypeRegion.I, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 1d, -0.2 });
                region.Cpe1.AddValues(
                    new[] { 1d, -0.2 });
                this.SharpEdges.Regions.Add(TypeRegion.Iminus, region);
            }

            // WithAtics has three rows per list, and for F and G the coefficients become less
            // negative as the key rises. For example, F Cpe10 is -1.6, -1.4 and -1.2 at 0.025,
            // 0.05 and 0.1, while H holds -0.7 and -1.2 at every key.
            this.WithAtics = new WLTTypeRoof();
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 0.025, -1.6 },
                    new[] { 0.05, -1.4 },
                    new[] { 0.1, -1.2 });
                region.Cpe1.AddValues(
                    new[] { 0.025, -2.2 },
                    new[] { 0.05, -2.0 },
                    new[] { 0.1, -1.8 });
                this.WithAtics.Regions.Add(TypeRegion.F, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 0.025, -1.1 },
                    new[] { 0.05, -0.9 },
                    new[] { 0.1, -0.8 });
                region.Cpe1.AddValues(
                    new[] { 0.025, -1.8 },
                    new[] { 0.05, -1.6 },
                    new[] { 0.1, -1.4 });
                this.WithAtics.Regions.Add(TypeRegion.G, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 0.025, -0.7 },
                    new[] { 0.05, -0.7 },
                    new[] { 0.1, -0.7 });
                region.Cpe1.AddValues(
                    new[] { 0.025, -1.2 },
                    new[] { 0.05, -1.2 },
                    new[] { 0.1, -1.2 });
                this.WithAtics.Regions.Add(TypeRegion.H, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 0.025, 0.2 },
                    new[] { 0.05, 0.2 },
                    new[] { 0.1, 0.2 });
                region.Cpe1.AddValues(
                    new[] { 0.025, 0.2 },
                    new[] { 0.05, 0.2 },
                    new[] { 0.1, 0.2 });
                this.WithAtics.Regions.Add(TypeRegion.I, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 0.025, -0.2 },
                    new[] { 0.05, -0.2 },
                    new[] { 0.1, -0.2 });
                region.Cpe1.AddValues(
                    new[] { 0.025, -0.2 },
                    new[] { 0.05, -0.2 },
                    new[] { 0.1, -0.2 });
                this.WithAtics.Regions.Add(TypeRegion.Iminus, region);
            }

            // CurvedEdges follows the same trend for F and G, e.g. G Cpe10 -1.2, -0.8, -0.5 at
            // 0.05, 0.1 and 0.2, and F and G meet at -0.5 and -0.8 in the 0.2 row.
            this.CurvedEdges = new WLTTypeRoof();
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 0.05, -1.0 },
                    new[] { 0.1, -0.7 },
                    new[] { 0.2, -0.5 });
                region.Cpe1.AddValues(
                    new[] { 0.05, -1.5 },
                    new[] { 0.1, -1.2 },
                    new[] { 0.2, -0.8 });
                this.CurvedEdges.Regions.Add(TypeRegion.F, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 0.05, -1.2 },
                    new[] { 0.1, -0.8 },
                    new[] { 0.2, -0.5 });
                region.Cpe1.AddValues(
                    new[] { 0.05, -1.8 },
                    new[] { 0.1, -1.4 },
                    new[] { 0.2, -0.8 });
                this.CurvedEdges.Regions.Add(TypeRegion.G, region);
            }
            {
                // Here H has identical Cpe10 and Cpe1 lists, -0.4, -0.3, -0.3, so both lists give
                // the same value at each key.
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 0.05, -0.4 },
                    new[] { 0.1, -0.3 },
                    new[] { 0.2, -0.3 });
                region.Cpe1.AddValues(
                    new[] { 0.05, -0.4 },
                    new[] { 0.1, -0.3 },
                    new[] { 0.2, -0.3 });
                this.CurvedEdges.Regions.Add(TypeRegion.H, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 0.05, 0.2 },
                    new[] { 0.1, 0.2 },
                    new[] { 0.2, 0.2 });
                region.Cpe1.AddValues(
                    new[] { 0.05, 0.2 },
                    new[] { 0.1, 0.2 },
                    new[] { 0.2, 0.2 });
                this.CurvedEdges.Regions.Add(TypeRegion.I, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 0.05, -0.2 },
                    new[] { 0.1, -0.2 },
                    new[] { 0.2, -0.2 });
                region.Cpe1.AddValues(
                    new[] { 0.05, -0.2 },
                    new[] { 0.1, -0.2 },
                    new[] { 0.2, -0.2 });
                this.CurvedEdges.Regions.Add(TypeRegion.Iminus, region);
            }


            // MansardEdges runs the opposite way: F and G grow more negative as the key rises,
            // e.g. F Cpe1 -1.5, -1.8, -1.9 at 30, 45 and 60, and G holds the same -1.3 and -1.9 in
            // its 45 and 60 rows.
            this.MansardEdges = new WLTTypeRoof();
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 30d, -1.0 },
                    new[] { 45d, -1.2 },
                    new[] { 60d, -1.3 });
                region.Cpe1.AddValues(
                    new[] { 30d, -1.5},
                    new[] { 45d, -1.8 },
                    new[] { 60d, -1.9 });
                this.MansardEdges.Regions.Add(TypeRegion.F, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 30d, -1.0 },
                    new[] { 45d, -1.3 },
                    new[] { 60d, -1.3 });
                region.Cpe1.AddValues(
                    new[] { 30d, -1.5 },
                    new[] { 45d, -1.9 },
                    new[] { 60d, -1.9 });
                this.MansardEdges.Regions.Add(TypeRegion.G, region);
            }
            {
                // H here again has equal Cpe10 and Cpe1 lists, -0.3, -0.4, -0.5, growing more
                // negative with the key like F and G.
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 30d, -0.3 },
                    new[] { 45d, -0.4 },
                    new[] { 60d, -0.5 });
                region.Cpe1.AddValues(
                    new[] { 30d, -0.3 },
                    new[] { 45d, -0.4 },
                    new[] { 60d, -0.5 });
                this.MansardEdges.Regions.Add(TypeRegion.H, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 30d, 0.2 },
                    new[] { 45d, 0.2 },
                    new[] { 60d, 0.2 });
                region.Cpe1.AddValues(
                    new[] { 30d, 0.2 },
                    new[] { 45d, 0.2 },
                    new[] { 60d, 0.2 });
                this.MansardEdges.Regions.Add(TypeRegion.I, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 30d, -0.2 },
                    new[] { 45d, -0.2 },
                    new[] { 60d, -0.2 });
                region.Cpe1.AddValues(
                    new[] { 30d, -0.2 },
                    new[] { 45d, -0.2 },
                    new[] { 60d, -0.2 });
                this.MansardEdges.Regions.Add(TypeRegion.Iminus, region);
            }
        }
    }
    /// <summary>
    /// Declares the four edge-type tables as auto-properties with public setters. Each is null
    /// until something assigns it; the derived class above assigns all four in its constructor, and
    /// any caller can replace a table afterward.
    /// </summary>
    public class WindLoadTableCoefficientOfExternalPressureForFlatRoofsBase
    {
        public WLTTypeRoof SharpEdges { get; set; } 
        public WLTTypeRoof WithAtics { get; set; }
        public WLTTypeRoof CurvedEdges { get; set; }
        public WLTTypeRoof MansardEdges { get; set; }
    }
}
