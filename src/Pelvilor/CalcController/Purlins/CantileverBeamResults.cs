using Pelvilor.DataModel.Purlins;
using System.Collections.Generic;
using Pelvilor.CalcController.Checks;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Class for result per RzD x S
    /// </summary>
    public class CantileverBeamResults : ICheckResults
    {
        public CantileverBeamResults()
        {
            // Bays starts empty, but its public setter allows replacing it, including with null.
            Bays = new List<ProfileResult>();
        }
        /// <summary>
        /// Type of results
        /// Download or Uplift
        /// 
        /// </summary>
        public LoadSituationType Type { get; internal set; }         
        public int ModelId { get;  set; }

        /// <summary>
        /// results for each beam Rzd x S. This are .nam files
        /// </summary>
        public IList<ProfileResult> Bays { get; set; }
        /// <summary>
        /// These three collections are created once and cannot be replaced, only filled;
        /// LoadingResults has no initializer and stays null until set.
        /// </summary>
        public IList<NegativeDeflectionInfo> NegativeDeflections { get; } = new List<NegativeDeflectionInfo>();
        public IList<MomentInSeccondSupport> MomentInSeccondSupport { get; }= new List<MomentInSeccondSupport>();
        public IList<BayForces> Forces { get; } = new List<BayForces>();

        public IList<LoadingResult> LoadingResults { get; set; }
    }
}
