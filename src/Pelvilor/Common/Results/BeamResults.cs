/*
 * Containers for beam output, grouped by beam id. Each beam has one LoadCaseCombiResults per load
 * case, holding Rz1, Rz2, its load case type and its section forces. Both lists start empty rather
 * than null.
 */
using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;

namespace Pelvilor.Common.Results
{
    public class BeamResults
    {
        public List<LoadCaseCombiResults> LoadCaseCombiResults { get; set; } = new List<LoadCaseCombiResults>();
        public int BeamId { get; set; }
    }

    public class LoadCaseCombiResults
    {
        public double Rz1 { get; set; }
        public double Rz2 { get; set; }
        public TypeOfLoadCase TypeOfLoadCase { get; set; }
        public IList<SectionForces3D> Results { get; set; } = new List<SectionForces3D>();
    }
}
