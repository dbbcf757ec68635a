/*
 * Builds two fixed coefficient tables for a duopitch roof with negative slope: Phi0 holds columns
 * for regions EG and FH, and Phi90 holds columns for EF and GH. Each column gets four rows of four
 * numbers, and the rows differ only in their first and third values. Every new instance builds its
 * own tables in the constructor.
 */
using System.Collections.Generic;

namespace Pelvilor.DataModel.Wind
{
    public class WindLoadTableExternalCoefficientsForNegativeDuopitchRoofsWithNegativeSlope
    {
        public WindLoadTableExternalCoefficientsForNegativeDuopitchRoofsWithNegativeSlope()
        {
            Phi0 = new WLTDataGeneralRow();
            WLTRegionGeneralDataColumn egColumn = new WLTRegionGeneralDataColumn();
            // In every row the last number is the value that differs from column to column.
            egColumn.Column.AddValues(new List<List<double>>
            {
                new List<double> {1,1,0.05,-0.7},
                new List<double> {1,1,0.1,-0.7},
                new List<double> {2,1,0.05,-0.4},
                new List<double> {2,1,0.1,-0.4},
            });
            Phi0.Regions.Add(TypeRegion.EG, egColumn);
            WLTRegionGeneralDataColumn fhColumn = new WLTRegionGeneralDataColumn();
            fhColumn.Column.AddValues(new List<List<double>>
            {
                new List<double> {1,1,0.05,-0.1},
                new List<double> {1,1,0.1,-0.3},
                new List<double> {2,1,0.05,0.2},
                new List<double> {2,1,0.1,0.2},
            });
            Phi0.Regions.Add(TypeRegion.FH, fhColumn);

            // Phi90 uses different region keys than Phi0, so a lookup must use the region pair
            // that belongs to the row it reads.
            Phi90 = new WLTDataGeneralRow();
            WLTRegionGeneralDataColumn efColumn = new WLTRegionGeneralDataColumn();
            efColumn.Column.AddValues(new List<List<double>>
            {
                new List<double> {1,1,0.05,-0.6},
                new List<double> {1,1,0.1,-0.7},
                new List<double> {2,1,0.05,-0.8},
                new List<double> {2,1,0.1,-0.8},
            });
            Phi90.Regions.Add(TypeRegion.EF, efColumn);
            WLTRegionGeneralDataColumn ghColumn = new WLTRegionGeneralDataColumn();
            ghColumn.Column.AddValues(new List<List<double>>
            {
                new List<double> {1,1,0.05,-0.2},
                new List<double> {1,1,0.1,-0.4},
                new List<double> {2,1,0.05,-0.3},
                new List<double> {2,1,0.1,-0.5},
            });
            Phi90.Regions.Add(TypeRegion.GH, ghColumn);
        }

        public WLTDataGeneralRow Phi0 { get; set; }
        public WLTDataGeneralRow Phi90 { get; set; }
    }
}
