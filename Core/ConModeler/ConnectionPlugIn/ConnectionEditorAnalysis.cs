using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The analysis of a connection in the editor: where each stage's solver input stands. Each
    /// load case has its folder (its stress analysis' input file); the stability, stiffness, total
    /// capacity and capacity-limit stages of the case are written to subfolders of it, named by the
    /// stage.
    /// </summary>
    public class ConnectionEditorAnalysis
    {
        /// <summary>
        /// The load levels the stiffness analysis is also run at (0.5 and 1.5 times the load).
        /// </summary>
        public enum CapacityLimit
        {
            Capacity05,
            Capacity15
        }

        public static IDictionary<int, string> GetNasPathStability(IDictionary<int, string> nasPaths, string fileNameNoExt)
        {
            return GetNasPathStage(nasPaths, "Stability", fileNameNoExt);
        }

        public static IDictionary<int, string> GetNasPathStiffness(IDictionary<int, string> nasPaths, string fileNameNoExt)
        {
            return GetNasPathStage(nasPaths, "Stiffness", fileNameNoExt);
        }

        public static IDictionary<int, string> GetNasPathTotal(IDictionary<int, string> nasPaths, string fileNameNoExt)
        {
            return GetNasPathStage(nasPaths, "Total", fileNameNoExt);
        }

        public static IDictionary<int, string> GetNasPathCapacity(IDictionary<int, string> nasPaths, string fileNameNoExt, CapacityLimit capacityLimit)
        {
            return GetNasPathStage(nasPaths, capacityLimit.ToString(), fileNameNoExt);
        }

        /// <summary>
        /// The input file of each case's stage: in the stage's subfolder of the case's folder.
        /// </summary>
        private static IDictionary<int, string> GetNasPathStage(IDictionary<int, string> nasPaths, string stage, string fileNameNoExt)
        {
            return nasPaths.ToDictionary(p => p.Key, p => Path.Combine(Path.GetDirectoryName(p.Value) ?? string.Empty, stage, fileNameNoExt + ".nas"));
        }
    }
}
