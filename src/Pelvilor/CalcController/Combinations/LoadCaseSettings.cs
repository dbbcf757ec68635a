/*
 * Plain mutable settings holder. Altitude starts at 0, IsVisibleAccidental starts true, and
 * DeflectionDirection stays null until it is set.
 */
using Pelvilor.DataModel;

namespace Pelvilor.CalcController.Combinations
{
    public class LoadCaseSettings
    {
        public bool IsVisibleAccidental { get; set; } = true;

        public LoadCaseSettings()
        {
            this.Altitude = 0;
        }

        public double Altitude { get; set; }

        public bool OneRoofBuilding_SK { get; set; }
        public bool Psi1AndPsi2_SK { get; set; }
        public DeflectionDirection? DeflectionDirection { get; set; }
        public Pelvilor.DataModel.CombinationStructure CombinationStructure { get; set; }
    }
}
