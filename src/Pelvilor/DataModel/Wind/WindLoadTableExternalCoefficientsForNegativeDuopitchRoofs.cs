/*
 * Builds a fixed table of numbers in its constructor and keeps it in one row object, PeakZone,
 * whose Regions receive four separately filled columns keyed TypeRegion.P1 to P4. Each column is
 * loaded through a single AddValues call with 40 rows of four doubles. In each row the first value
 * is 1.0, 1.5 or 2.0, the second is -5, -10, -15 or -20, the third lies between 0.05 and 0.20, and
 * the fourth is the stored result. Rows are ordered by first value, then second, then rising
 * third, and all four columns use the same key triples in the same order, so the regions line up
 * row for row. No lookup or arithmetic happens in this class; the values are literals handed to
 * WLTGeneralColumn.
 */
namespace Pelvilor.DataModel.Wind
{
    /// <summary>
    /// All data is instance state built by the constructor, and there are no static members. Each
    /// new instance therefore allocates its own four wrappers and 160 four-number lists.
    /// </summary>
    public class WindLoadTableExternalCoefficientsForNegativeDuopitchRoofs
    {
        /// <summary>
        /// The public setter lets any caller replace the whole row after construction. Nothing in
        /// this class checks that a replacement holds the four regions the constructor sets up.
        /// </summary>
        public WLTDataGeneralRow PeakZone
        {
            get;
            set;
        }

        /// <summary>
        /// Repeats the same four steps for each region. It creates a WLTRegionGeneralDataColumn,
        /// takes its Column, passes AddValues a list of 40 rows, and adds the wrapper to
        /// PeakZone.Regions under its TypeRegion key. The blocks share no variables or lists, so
        /// editing one region's numbers leaves the others untouched. Keep each block's row count
        /// and key order matching the other three so the regions stay aligned.
        /// </summary>
        public WindLoadTableExternalCoefficientsForNegativeDuopitchRoofs()
        {
            // The row has to exist before the first Regions.Add call. The regions are then added
            // in the order P1, P2, P3, P4, each key used exactly once.
            PeakZone = new WLTDataGeneralRow();
            //PeakZone X0
            WLTRegionGeneralDataColumn generalDataColumnPeakZone0 = new WLTRegionGeneralDataColumn();
            // AddValues is called on the column taken from this wrapper, and the same wrapper
            // object is what gets registered under P1.
            WLTGeneralColumn columnPeakZone0 = generalDataColumnPeakZone0.Column;
            // In every first-value block, the -5 and -10 rows carry identical values, and so do
            // the -15 and -20 rows. A 0.05 entry appears only under first values 1.0 and 1.5, and
            // only for -15 and -20, giving 14 rows per block there and 12 under 2.0. For 1.0 the
            // fourth value rises to 0.0 at 0.20, for example -1.2, -0.6, 0.0 at -5. For 2.0 with
            // -5 or -10 it stays at -1.2 across all three entries.
            columnPeakZone0.AddValues(new System.Collections.Generic.List<System.Collections.Generic.List<double>>()
            {
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.1,-1.2},
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.15,-0.6},
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.20,0.0},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.1,-1.2},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.15,-0.6},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.20,0.0},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.05,-1.0},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.10,-0.8},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.15,-0.4},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.20,0.0},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.05,-1.0},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.10,-0.8},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.15,-0.4},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.20,0.0},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.10,-1.2},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.15,-0.9},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.20,-0.6},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.10,-1.2},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.15,-0.9},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.20,-0.6},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.05,-1.1},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.10,-1.0},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.15,-0.75},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.20,-0.5},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.05,-1.1},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.10,-1.0},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.15,-0.75},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.20,-0.5},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.10,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.15,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.20,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.10,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.15,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.20,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.10,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.15,-1.1},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.20,-1.0},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.10,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.15,-1.1},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.20,-1.0},
            });
            // P1 gets this first column. Its 1.0 block (-1.2, -0.6, 0.0 and -1.0, -0.8, -0.4, 0.0)
            // is the only one that differs from the 1.0 blocks of P2, P3 and P4, which are
            // identical to each other.
            PeakZone.Regions.Add(TypeRegion.P1, generalDataColumnPeakZone0);


            //PeakZone X1
            WLTRegionGeneralDataColumn generalDataColumnPeakZone1 = new WLTRegionGeneralDataColumn();
            // Built the same way as the P1 block, on a fresh wrapper so no list is shared with P1.
            WLTGeneralColumn columnPeakZone1 = generalDataColumnPeakZone1.Column;
            // The 1.0 block here repeats exactly in P3 and P4, so a change meant for all three has
            // to be made in three places. Under 1.5, each 0.15 entry is the midpoint of its 0.10
            // and 0.20 neighbours written to two places. At -5, -1.45 and -0.6 average to -1.025,
            // stored as -1.03. At -15, -1.25 and -0.6 average to -0.925, stored as -0.93. Under
            // 2.0 the values run -1.5, -1.35, -1.2 for every second value.
            columnPeakZone1.AddValues(new System.Collections.Generic.List<System.Collections.Generic.List<double>>()
            {
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.1,-1.4},
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.15,-0.7},
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.1,-1.4},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.15,-0.7},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.05,-1.2},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.1,-1.0},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.15,-0.5},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.05,-1.2},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.1,-1.0},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.15,-0.5},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.1,-1.45},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.15,-1.03},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.2,-0.6},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.1,-1.45},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.15,-1.03},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.2,-0.6},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.05,-1.35},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.1,-1.25},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.15,-0.93},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.2,-0.6},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.05,-1.35},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.1,-1.25},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.15,-0.93},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.2,-0.6},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.1,-1.5},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.15,-1.35},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.2,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.1,-1.5},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.15,-1.35},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.2,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.1,-1.5},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.15,-1.35},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.2,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.1,-1.5},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.15,-1.35},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.2,-1.2},
            });
            // Registers the second column under P2. The key must differ from the one used before
            // it for the table to keep four distinct regions.
            PeakZone.Regions.Add(TypeRegion.P2, generalDataColumnPeakZone1);


            //PeakZone X2
            WLTRegionGeneralDataColumn generalDataColumnPeakZone2 = new WLTRegionGeneralDataColumn();
            // Another independent wrapper and column, filled in the same row layout as the two
            // above.
            WLTGeneralColumn columnPeakZone2 = generalDataColumnPeakZone2.Column;
            // Under 2.0 with -15 or -20, this column is flat at -0.8 for all three third values.
            // With -5 or -10 it goes -1.0, -0.9, -0.8. The 1.5 block is milder than P2 and P4 at
            // the same keys. For example, at 1.5, -5, 0.10 it holds -1.2, against -1.45 in P2 and
            // -1.6 in P4. At 0.20 it ends at -0.4, where P1, P2 and P4 end at -0.5 or -0.6.
            columnPeakZone2.AddValues(new System.Collections.Generic.List<System.Collections.Generic.List<double>>()
            {
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.1,-1.4},
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.15,-0.7},
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.1,-1.4},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.15,-0.7},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.05,-1.2},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.1,-1.0},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.15,-0.5},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.05,-1.2},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.1,-1.0},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.15,-0.5},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.1,-1.2},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.15,-0.8},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.2,-0.4},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.1,-1.2},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.15,-0.8},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.2,-0.4},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.05,-1.0},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.1,-0.9},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.15,-0.65},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.2,-0.4},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.05,-1.0},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.1,-0.9},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.15,-0.65},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.2,-0.4},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.1,-1.0},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.15,-0.9},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.2,-0.8},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.1,-1.0},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.15,-0.9},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.2,-0.8},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.1,-0.8},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.15,-0.8},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.2,-0.8},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.1,-0.8},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.15,-0.8},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.2,-0.8},
            });
            // Registers the third column under P3.
            PeakZone.Regions.Add(TypeRegion.P3, generalDataColumnPeakZone2);

            //PeakZone X3
            WLTRegionGeneralDataColumn generalDataColumnPeakZone3 = new WLTRegionGeneralDataColumn();
            // Last wrapper and column, built the same way as the three before it.
            WLTGeneralColumn columnPeakZone3 = generalDataColumnPeakZone3.Column;
            // Under 2.0, this column repeats -1.8, -1.5, -1.2 for every second value. Those are
            // the largest magnitudes in the table; P2 has -1.5, -1.35, -1.2 at the same keys.
            // Under 1.5 the 0.15 entries again sit midway between their neighbours: -1.6 and -0.6
            // give -1.1, and -1.4 and -0.6 give -1.0. Only the 0.05 rows (-1.5) fall outside that
            // pattern, since they have no lower neighbour.
            columnPeakZone3.AddValues(new System.Collections.Generic.List<System.Collections.Generic.List<double>>()
            {
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.1,-1.4},
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.15,-0.7},
                new System.Collections.Generic.List<double>(){1.0,-5.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.1,-1.4},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.15,-0.7},
                new System.Collections.Generic.List<double>(){1.0,-10.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.05,-1.2},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.1,-1.0},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.15,-0.5},
                new System.Collections.Generic.List<double>(){1.0,-15.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.05,-1.2},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.1,-1.0},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.15,-0.5},
                new System.Collections.Generic.List<double>(){1.0,-20.0,0.2,0.0},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.1,-1.6},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.15,-1.1},
                new System.Collections.Generic.List<double>(){1.5,-5.0,0.2,-0.6},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.1,-1.6},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.15,-1.1},
                new System.Collections.Generic.List<double>(){1.5,-10.0,0.2,-0.6},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.05,-1.5},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.1,-1.4},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.15,-1.0},
                new System.Collections.Generic.List<double>(){1.5,-15.0,0.2,-0.6},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.05,-1.5},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.1,-1.4},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.15,-1.0},
                new System.Collections.Generic.List<double>(){1.5,-20.0,0.2,-0.6},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.1,-1.8},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.15,-1.5},
                new System.Collections.Generic.List<double>(){2.0,-5.0,0.2,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.1,-1.8},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.15,-1.5},
                new System.Collections.Generic.List<double>(){2.0,-10.0,0.2,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.1,-1.8},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.15,-1.5},
                new System.Collections.Generic.List<double>(){2.0,-15.0,0.2,-1.2},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.1,-1.8},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.15,-1.5},
                new System.Collections.Generic.List<double>(){2.0,-20.0,0.2,-1.2},
            });
            // After this call PeakZone.Regions holds all four regions, P1 to P4, and the
            // constructor returns; nothing else in this class adds to or changes the table.
            PeakZone.Regions.Add(TypeRegion.P4, generalDataColumnPeakZone3);
        }
    }
}
