/*
 * Builds a second set of Cpe10 and Cpe1 coefficients for the same three cases as
 * WindLoadTableExternalPressureCoefficientForTheCountertopRoof, Phi0, Phi180 and Phi90. It uses
 * its own numbers and, in Phi90, its own region keys. The constructor creates each WLTTypeRoof in
 * turn, makes one WLTRegion per key, adds {pitch, coefficient} rows for pitches from 5 to 75 to
 * both lists, and files the region under its TypeRegion key. Phi0 and Phi180 use the keys of the
 * other class; Phi90 holds ten regions, Fup, Flow, G, H and IR each with a partner key ending in
 * minus, and no plain I. Every number is a literal and nothing is computed.
 */
namespace Pelvilor.DataModel.Wind
{
    /// <summary>
    /// Both countertop classes derive from the same base, so either can stand where that base is
    /// expected. The values here differ from the other class in places by small steps, such as 0.75
    /// where it holds 0.7 in Phi0 F Cpe10, so a change meant for both tables has to be made in both
    /// classes.
    /// </summary>
    public class WindLoadTableExternalPressureCoefficientForTheCountertopRoofSk : WindLoadTableExternalPressureCoefficientForTheCountertopRoofBase
    {
        /// <summary>
        /// As in the other class, the braces around the Phi180 and Phi90 sections only scope the
        /// local region, and each property receives its own new WLTTypeRoof.
        /// </summary>
        public WindLoadTableExternalPressureCoefficientForTheCountertopRoofSk()
        {
            this.Phi0 = new WLTTypeRoof();
            {
                var region = new WLTRegion();
                // F Cpe10 steps 0, 0.2, then 0.75 from 30 to 60 degrees and 0.8 at 75.
                region.Cpe10.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.75 },
                    new[] { 45d, 0.75 },
                    new[] { 60d, 0.75 },
                    new[] { 75d, 0.8 });
                region.Cpe1.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.7 },
                    new[] { 45d, 0.7 });
                this.Phi0.Regions.Add(TypeRegion.F, region);
            }
            {
                // Fminus Cpe10 runs -1.75, -1.0, -0.5 and then holds 0 from 45 degrees on, while
                // its Cpe1 list goes through -0d at 45 to 0.7 and 0.8; -0d and 0 compare equal.
                var region = new WLTRegion();
                region.Cpe10.AddValues(
                    new[] { 5d, -1.75 },
                    new[] { 15d, -1.0 },
                    new[] { 30d, -0.5 },
                    new[] { 45d, 0 },
                    new[] { 60d, 0 },
                    new[] { 75d, 0 });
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
                var region = new WLTRegion();
                // G Cpe10 rises in finer steps than F, 0.6 at 30 and 0.65 at 45 degrees, before
                // joining F at 0.75 and 0.8.
                region.Cpe10.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.6 },
                    new[] { 45d, 0.65 },
                    new[] { 60d, 0.75 },
                    new[] { 75d, 0.8 });
                region.Cpe1.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.7 },
                    new[] { 45d, 0.7 });
                this.Phi0.Regions.Add(TypeRegion.G, region);
            }
            {
                var region = new WLTRegion();
                // Gminus Cpe10 matches the other class from 5 to 45 degrees, -1.2 up to -0d, and
                // then holds 0 at 60 and 75, where that class has 0.7 and 0.8.
                region.Cpe10.AddValues(
                    new[] { 5d, -1.2 },
                    new[] { 15d, -0.8 },
                    new[] { 30d, -0.5 },
                    new[] { 45d, -0d },
                    new[] { 60d, 0 },
                    new[] { 75d, 0 });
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
                var region = new WLTRegion();
                // H Cpe10 reaches the same 0.65, 0.75 and 0.8 as G from 45 degrees on, but stays
                // lower at 30, with 0.4 against 0.6.
                region.Cpe10.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.4 },
                    new[] { 45d, 0.65 },
                    new[] { 60d, 0.75 },
                    new[] { 75d, 0.8 });
                region.Cpe1.AddValues(
                    new[] { 5d, 0 },
                    new[] { 15d, 0.2 },
                    new[] { 30d, 0.4 },
                    new[] { 45d, 0.6 },
                    new[] { 60d, 0 },
                    new[] { 75d, 0 });
                this.Phi0.Regions.Add(TypeRegion.H, region);
            }
            {
                var region = new WLTRegion();
                // In Hminus the 15-degree row holds -0.35 in Cpe10 but -0.3 in Cpe1, so here Cpe10
                // is the more negative of the two; Cpe10 holds 0 from 45 degrees on.
                region.Cpe10.AddValues(
                    new[] { 5d, -0.6 },
                    new[] { 15d, -0.35 },
                    new[] { 30d, -0.2 },
                    new[] { 45d, 0 },
                    new[] { 60d, 0 },
                    new[] { 75d, 0 });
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

                // Phi180 keeps F, G and H. Its Cpe1 lists equal the other class's Phi180 Cpe1
                // lists row for row, while Cpe10 differs, e.g. F at 30 degrees holds -1.4 here and
                // -1.1 there.
                this.Phi180 = new WLTTypeRoof();
                {
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -2.35 },
                        new[] { 15d, -2.5 },
                        new[] { 30d, -1.4 },
                        new[] { 45d, -0.75 },
                        new[] { 60d, -0.75 },
                        new[] { 75d, -0.75 });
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
                    // From 45 degrees on G Cpe10 is more negative than G Cpe1: -0.65 against -0.5
                    // at 45, and -0.60 against -0.5 at 60 and 75.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -1.2 },
                        new[] { 15d, -1.2 },
                        new[] { 30d, -0.9 },
                        new[] { 45d, -0.65 },
                        new[] { 60d, -0.60 },
                        new[] { 75d, -0.60 });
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
                        new[] { 30d, -0.85 },
                        new[] { 45d, -0.8 },
                        new[] { 60d, -0.6 },
                        new[] { 75d, -0.6 });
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

                // Phi90 holds ten regions in pairs: Fup with Fupminus, Flow with Flowminus, G with
                // GRminus, H with HRminus and IR with IRminus. Each plain key holds negative Cpe10
                // values at every pitch. Each minus key holds Cpe10 values of 0 at 5 and 15
                // degrees that rise to between 0.6 and 0.8 at 75.
                this.Phi90 = new WLTTypeRoof();
                {
                    // Fup Cpe1 equals the other class's Fup Cpe1 row for row, and Cpe10 differs
                    // only at 5, 15 and 30 degrees, -2.2, -2.5 and -1.9 against -2.1, -2.4 and
                    // -2.1.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -2.2 },
                        new[] { 15d, -2.5 },
                        new[] { 30d, -1.9 },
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
                    // Fupminus Cpe1 holds 0 at every pitch, and its Cpe10 rises 0, 0, 0.5, 0.6,
                    // 0.7, 0.8, the same row as Flowminus Cpe10.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, 0 },
                        new[] { 15d, 0 },
                        new[] { 30d, 0.5 },
                        new[] { 45d, 0.6 },
                        new[] { 60d, 0.7 },
                        new[] { 75d, 0.8 });
                    region.Cpe1.AddValues(
                        new[] { 5d, 0 },
                        new[] { 15d, 0 },
                        new[] { 30d, 0 },
                        new[] { 45d, 0 },
                        new[] { 60d, 0 },
                        new[] { 75d, 0 });
                    this.Phi90.Regions.Add(TypeRegion.Fupminus, region);
                }
                {
                    // Flow holds the same rows as Flow in the other class, in both lists.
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
                    // Flowminus Cpe1 equals Flow's Cpe1 row for row, -2.4 at 5 and 15 degrees and
                    // -2 above, beside a Cpe10 list of 0 or above.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, 0 },
                        new[] { 15d, 0 },
                        new[] { 30d, 0.5 },
                        new[] { 45d, 0.6 },
                        new[] { 60d, 0.7 },
                        new[] { 75d, 0.8 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -2.4 },
                        new[] { 15d, -2.4 },
                        new[] { 30d, -2 },
                        new[] { 45d, -2 },
                        new[] { 60d, -2 },
                        new[] { 75d, -2 });
                    this.Phi90.Regions.Add(TypeRegion.Flowminus, region);
                }
                {
                    // G Cpe10 is most negative at 15 degrees, -1.5, and eases to -1.2 at 60 and
                    // 75.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -1.4 },
                        new[] { 15d, -1.5 },
                        new[] { 30d, -1.35 },
                        new[] { 45d, -1.3 },
                        new[] { 60d, -1.2 },
                        new[] { 75d, -1.2 });
                    region.Cpe1.AddValues(
                        new[] { 5d, 0 },
                        new[] { 15d, 0 },
                        new[] { 30d, 0 },
                        new[] { 45d, 0 },
                        new[] { 60d, 0 },
                        new[] { 75d, 0 });
                    this.Phi90.Regions.Add(TypeRegion.G, region);
                }
                {
                    // GRminus Cpe1 equals the other class's Phi90 G Cpe1 row for row: -2.0, -2.5,
                    // then -2 from 30 degrees on.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, 0 },
                        new[] { 15d, 0 },
                        new[] { 30d, 0.4 },
                        new[] { 45d, 0.5 },
                        new[] { 60d, 0.7 },
                        new[] { 75d, 0.8 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -2.0 },
                        new[] { 15d, -2.5 },
                        new[] { 30d, -2 },
                        new[] { 45d, -2 },
                        new[] { 60d, -2 },
                        new[] { 75d, -2 });
                    this.Phi90.Regions.Add(TypeRegion.GRminus, region);
                }
                {
                    // H Cpe1 equals the other class's Phi90 H Cpe1, while Cpe10 differs at 5, 60
                    // and 75 degrees, -0.65, -0.7 and -0.7 against -0.6, -1 and -1.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -0.65 },
                        new[] { 15d, -0.8 },
                        new[] { 30d, -1 },
                        new[] { 45d, -1 },
                        new[] { 60d, -0.7 },
                        new[] { 75d, -0.7 });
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
                    // HRminus Cpe10 rises 0, 0, 0.3, 0.4, 0.5, 0.7, lower than GRminus at every
                    // pitch from 30 degrees on.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, 0 },
                        new[] { 15d, 0 },
                        new[] { 30d, 0.3 },
                        new[] { 45d, 0.4 },
                        new[] { 60d, 0.5 },
                        new[] { 75d, 0.7 });
                    region.Cpe1.AddValues(
                        new[] { 5d, 0 },
                        new[] { 15d, 0 },
                        new[] { 30d, 0 },
                        new[] { 45d, 0 },
                        new[] { 60d, 0 },
                        new[] { 75d, 0 });
                    this.Phi90.Regions.Add(TypeRegion.HRminus, region);
                }
                {
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, -0.6 },
                        new[] { 15d, -0.75 },
                        new[] { 30d, -0.8 },
                        new[] { 45d, -0.9 },
                        new[] { 60d, -0.4 },
                        new[] { 75d, -0.35 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -0.5 },
                        new[] { 15d, -1.2 },
                        new[] { 30d, -1.2 },
                        new[] { 45d, -1.2 },
                        new[] { 60d, -1.2 },
                        new[] { 75d, -0.5 });
                    this.Phi90.Regions.Add(TypeRegion.IR, region);
                }
                {
                    // IRminus Cpe10 has the smallest values among the minus keys at every pitch
                    // from 30 degrees on, 0.2 at 30 rising to 0.6 at 75.
                    var region = new WLTRegion();
                    region.Cpe10.AddValues(
                        new[] { 5d, 0 },
                        new[] { 15d, 0 },
                        new[] { 30d, 0.2 },
                        new[] { 45d, 0.3 },
                        new[] { 60d, 0.5 },
                        new[] { 75d, 0.6 });
                    region.Cpe1.AddValues(
                        new[] { 5d, -0.5 },
                        new[] { 15d, -1.2 },
                        new[] { 30d, -1.2 },
                        new[] { 45d, -1.2 },
                        new[] { 60d, -1.2 },
                        new[] { 75d, -0.5 });
                    this.Phi90.Regions.Add(TypeRegion.IRminus, region);
                }

            }
        }
    }
}
