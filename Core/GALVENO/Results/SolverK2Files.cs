using System.Collections.Generic;
using AnalysisModel;

namespace GALVENO.Results
{
    /// <summary>
    /// The solver's result files of a model's folder, held open while they are read several times:
    /// the contact stresses of the elements on the foundation (K2Results' ContactStresses), read once
    /// when the files are opened.
    /// </summary>
    public class SolverK2Files
    {
        /// <summary>
        /// The contact stress of each element's nodes, by element and node; empty while the files
        /// are closed.
        /// </summary>
        public IDictionary<int, IDictionary<int, float[]>> FondationStresses { get; private set; } = new Dictionary<int, IDictionary<int, float[]>>();

        /// <summary>Reads the foundation's contact stresses in the folder the model points at.</summary>
        public void OpenFondationStressFiles(IAnalysisModel analysisModel)
        {
            this.FondationStresses = new K2Results().ContactStresses(analysisModel);
        }

        public void CloseFondationStressFiles()
        {
            this.FondationStresses = new Dictionary<int, IDictionary<int, float[]>>();
        }
    }
}
