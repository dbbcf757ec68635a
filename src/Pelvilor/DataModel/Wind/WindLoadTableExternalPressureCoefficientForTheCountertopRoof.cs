/*
 * Builds an in-memory table of Cpe10 and Cpe1 coefficients for three cases, Phi0, Phi180 and
 * Phi90, each a WLTTypeRoof whose Regions map a TypeRegion key to a WLTRegion. The constructor
 * creates the three tables in that order. For each key it makes a WLTRegion, adds six rows for the
 * pitches 5, 15, 30, 45, 60 and 75 to both lists in rising order, and files the finished region
 * under its key. Phi0 holds F, G and H each as a plain key and a minus key, Phi180 only F, G and
 * H, and Phi90 Fup, Flow, G, H and I. In every row Cpe1 is equal to Cpe10 or more negative.
 */
namespace Pelvilor.DataModel.Wind
{
    /// <summary>
    /// Shares its base with WindLoadTableExternalPressureCoefficientForTheCountertopRoofSk, which
    /// fills the same three properties with its own numbers and keys, so code holding the base type
    /// gets whichever table was constructed.
    /// </summary>
    public class WindLoadTableExternalPressureCoefficientForTheCountertopRoof : WindLoadTableExternalPressureCoefficientForTheCountertopRoofBase
    {
        /// <summary>
        /// The braces around the Phi180 and Phi90 sections only limit scope. Each property gets its
        /// own new WLTTypeRoof, so swapping the order of the sections would not change what any
        /// property holds.
        /// </summary>
        public WindLoadTableExternalPressureCoefficientForTheCountertopRoof()
        {
            this.Phi0 = new WLTTypeRoof();
            {
                // The d suffix on 5d is what makes rows such as new[] {5d, 0} a double[]; with no
                // double element, new[] {5, 0} would infer int[].
                var region = new WLTRegion();
                // Each pair is {pitch in degrees, coefficient}. At 60 and 75 degrees EN 1991-1-4
                // Table 7.3a gives one value, +0.7 and +0.8, which both rows of a zone hold.
                region.Cpe10.AddValues(
                    new[] {5d, 0},
                    new[] {15d, 0.2},
                    new[] { 30d, 0.7 },
                    new[] { 45d, 0.7 },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                // F's Cpe1 list repeats its Cpe10 list row for row, every value 0 or above, rising
                // from 0 at 5 degrees to 0.8 at 75.
                region.Cpe1.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.7 },
                    new[] { 45d, 0.7 },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                this.Phi0.Regions.Add(TypeRegion.F, region);
            }
            {
                // Fminus carries the negative values beside F: -1.7 at 5 degrees rising to -0d at
                // 45. Since -0d compares equal to 0, that row acts as zero in comparisons and
                // sums.
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 5d, -1.7 },
                    new[] { 15d, -0.9 },
                    new[] { 30d, -0.5 },
                    new[] { 45d, -0d },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                // Cpe1 is more negative than Cpe10 below 45 degrees, e.g. -2.5 against -1.7 at 5,
                // and equal to it from 45 on.
                region.Cpe1.AddValues(
                    new[] { 5d, -2.5 },
                    new[] { 15d, -2.0 },
                    new[] { 30d, -1.5 },
                    new[] { 45d, -0d },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                this.Phi0.Regions.Add(TypeRegion.Fminus, region);
            }
            {
                // G repeats F's rows exactly in both lists.
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.7 },
                    new[] { 45d, 0.7 },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                region.Cpe1.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.7 },
                    new[] { 45d, 0.7 },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                this.Phi0.Regions.Add(TypeRegion.G, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 5d, -1.2 },
                    new[] { 15d, -0.8 },
                    new[] { 30d, -0.5 },
                    new[] { 45d, -0d },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                // Gminus Cpe1 holds -1.5 at both 15 and 30 degrees, while its Cpe10 keeps rising
                // from -0.8 to -0.5 over the same two rows.
                region.Cpe1.AddValues(
                    new[] { 5d, -2.0 },
                    new[] { 15d, -1.5 },
                    new[] { 30d, -1.5 },
                    new[] { 45d, -0d },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                this.Phi0.Regions.Add(TypeRegion.Gminus, region);
            }
            {
                // H rises more slowly than F and G, 0.4 at 30 and 0.6 at 45 degrees, before
                // meeting them at 0.7 and 0.8, and its two lists are equal.
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.4 },
                    new[] { 45d, 0.6 },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                region.Cpe1.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.4 },
                    new[] { 45d, 0.6 },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                this.Phi0.Regions.Add(TypeRegion.H, region);
            }
            {
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 5d, -0.6 },
                    new[] { 15d, -0.3 },
                    new[] { 30d, -0.2 },
                    new[] { 45d, -0d },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                // Only the 5-degree row separates Hminus Cpe1 from its Cpe10, -1.2 against -0.6;
                // from 15 degrees on both lists match.
                region.Cpe1.AddValues(
                    new[] { 5d, -1.2 },
                    new[] { 15d, -0.3 },
                    new[] { 30d, -0.2 },
                    new[] { 45d, -0d },
                    new[] { 60d, 0.7 },
                    new[] { 75d, 0.8 });
                this.Phi0.Regions.Add(TypeRegion.Hminus, region);
            }
            {

                // Phi180 has no minus keys and every value is negative. Its most negative row is F
                // at 15 degrees, -2.5 in Cpe10 and -2.8 in Cpe1.
                this.Phi180 = new WLTTypeRoof();
                {
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -2.3 },
                        new[] { 15d, -2.5 },
                        new[] { 30d, -1.1 },
                        new[] { 45d, -0.6 },
                        new[] { 60d, -0.5 },
                        new[] { 75d, -0.5 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -2.5 },
                        new[] { 15d, -2.8 },
                        new[] { 30d, -2.3 },
                        new[] { 45d, -1.3 },
                        new[] { 60d, -1 },
                        new[] { 75d, -1 });
                    this.Phi180.Regions.Add(TypeRegion.F, region);
                }
                {
                    // G's 45, 60 and 75 rows all hold -0.5 in both lists.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -1.3 },
                        new[] { 15d, -1.3 },
                        new[] { 30d, -0.8 },
                        new[] { 45d, -0.5 },
                        new[] { 60d, -0.5 },
                        new[] { 75d, -0.5 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -2.0 },
                        new[] { 15d, -2.0 },
                        new[] { 30d, -1.5 },
                        new[] { 45d, -0.5 },
                        new[] { 60d, -0.5 },
                        new[] { 75d, -0.5 });
                    this.Phi180.Regions.Add(TypeRegion.G, region);
                }
                {
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -0.8 },
                        new[] { 15d, -0.9 },
                        new[] { 30d, -0.8 },
                        new[] { 45d, -0.7 },
                        new[] { 60d, -0.5 },
                        new[] { 75d, -0.5 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -1.2 },
                        new[] { 15d, -1.2 },
                        new[] { 30d, -0.8 },
                        new[] { 45d, -0.7 },
                        new[] { 60d, -0.5 },
                        new[] { 75d, -0.5 });
                    this.Phi180.Regions.Add(TypeRegion.H, region);
                }
            }
            {

                this.Phi90 = new WLTTypeRoof();
                {
                    // Fup holds the most negative numbers in Phi90, reaching -2.9 in Cpe1 at 15
                    // and 30 degrees.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -2.1 },
                        new[] { 15d, -2.4 },
                        new[] { 30d, -2.1 },
                        new[] { 45d, -1.5 },
                        new[] { 60d, -1.2 },
                        new[] { 75d, -1.2 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -2.6 },
                        new[] { 15d, -2.9 },
                        new[] { 30d, -2.9 },
                        new[] { 45d, -2.4 },
                        new[] { 60d, -2.0 },
                        new[] { 75d, -2.0 });
                    this.Phi90.Regions.Add(TypeRegion.Fup, region);
                }
                {
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -2.1 },
                        new[] { 15d, -1.6 },
                        new[] { 30d, -1.3 },
                        new[] { 45d, -1.3 },
                        new[] { 60d, -1.2 },
                        new[] { 75d, -1.2 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -2.4 },
                        new[] { 15d, -2.4 },
                        new[] { 30d, -2 },
                        new[] { 45d, -2 },
                        new[] { 60d, -2 },
                        new[] { 75d, -2 });
                    this.Phi90.Regions.Add(TypeRegion.Flow, region);
                }
                {
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -1.8 },
                        new[] { 15d, -1.9 },
                        new[] { 30d, -1.5 },
                        new[] { 45d, -1.4 },
                        new[] { 60d, -1.2 },
                        new[] { 75d, -1.2 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -2d },
                        new[] { 15d, -2.5 },
                        new[] { 30d, -2 },
                        new[] { 45d, -2 },
                        new[] { 60d, -2 },
                        new[] { 75d, -2 });
                    this.Phi90.Regions.Add(TypeRegion.G, region);
                }
                {
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -0.6 },
                        new[] { 15d, -0.8 },
                        new[] { 30d, -1 },
                        new[] { 45d, -1 },
                        new[] { 60d, -1 },
                        new[] { 75d, -1 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -1.2 },
                        new[] { 15d, -1.2 },
                        new[] { 30d, -1.3 },
                        new[] { 45d, -1.3 },
                        new[] { 60d, -1.3 },
                        new[] { 75d, -1.3 });
                    this.Phi90.Regions.Add(TypeRegion.H, region);
                }
                {
                    // I's Cpe1 list is -0.5 at 5 and 75 degrees and -1.2 in between, while its
                    // Cpe10 list is lowest at 45 degrees, -0.9.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -0.5 },
                        new[] { 15d, -0.7 },
                        new[] { 30d, -0.8 },
                        new[] { 45d, -0.9 },
                        new[] { 60d, -0.7 },
                        new[] { 75d, -0.5 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -0.5 },
                        new[] { 15d, -1.2 },
                        new[] { 30d, -1.2 },
                        new[] { 45d, -1.2 },
                        new[] { 60d, -1.2 },
                        new[] { 75d, -0.5 });
                    this.Phi90.Regions.Add(TypeRegion.I, region);
                }
            }
        }
    }
}
