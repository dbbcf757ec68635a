using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Fatigue check of one member's cut or plate's section line: its normal and shear stress
    /// diagrams along the line, as the editor draws them (each point: position, stress).
    /// </summary>
    public class FatigueCheckResData : BaseCheckResData
    {
        public IList<double[]> StressDiagram { get; set; } = new List<double[]>();

        public IList<double[]> StressDiagramTau { get; set; } = new List<double[]>();
    }
}
