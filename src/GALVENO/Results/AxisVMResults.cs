/*
 * Exposes AxisVM result access through IResultsLocation: one ResultsReader created in the
 * constructor supplies both the solver type and the Reader property, so they share the same
 * instance.
 */
using App.Holders;
using CI;
using CI.Common;
using CI.StructModel;
using GALVENO.Services.Common;
using System.Collections.Generic;
using System.IO;

namespace GALVENO.Results
{
    public class AxisVMResults : IResultsLocation
    {
        ResultsReader reader;

        #region constructors
        public AxisVMResults()
        {
            this.reader = new ResultsReader();
        }
        #endregion

        #region IResultsLocation implementation
        public SolverType SolverType
        {
            get
            {
                return this.reader.SolverType;
            }
        }

        public string RelativeResultLocation
        {
            get { return DefaultFileNames.AxisRelativeResultLocation; }
        }

        /// <summary>
        /// The assigned descriptor is stored and returned unchanged.
        /// </summary>
        IAnalysisModelDescriptor data;
        public IAnalysisModelDescriptor AnalysisModelDescriptorData
        {
            get { return this.data; }
            set { this.data = value; }
        }

        public void DeleteResults(string projectLocation)
        {
            // The result folder is resolved under the given project location; if it does not
            // exist, nothing happens.
            string directory = Path.Combine(projectLocation, this.RelativeResultLocation);
            if (Directory.Exists(directory))
            {
                // Only files directly in the folder are deleted; subfolders, their contents and
                // the folder itself remain.
                IEnumerable<string> files = Directory.EnumerateFiles(directory, "*.*", SearchOption.TopDirectoryOnly);

                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
        }

        public void OnStructureChanged()
        {
        }

        public IGeneralResultsReader Reader
        {
            get
            {
                return this.reader;
            }
        }
        #endregion
    }
}
