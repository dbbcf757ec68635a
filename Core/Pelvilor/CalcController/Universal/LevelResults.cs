using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Pelvilor.CalcController.Checks;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Results of one level (one set of profiles) of the universal module: the checks of each beam,
    /// the loading summaries and the connection results, as the controller builds them and the
    /// trimmer view model and report read them.
    /// </summary>
    [DataContract]
    public class LevelResults
    {
        [DataMember]
        public List<BeamChecks> BeamChecks { get; set; }

        [DataMember]
        public List<LoadingResult> LoadingResults { get; set; }

        [DataMember]
        public List<SimpleConnectionResult> SimpleConnectionResult { get; set; }

        /// <summary>
        /// Weight of the level's profiles by which the lighter sets are compared.
        /// </summary>
        [DataMember]
        public double wByUls { get; set; }

        /// <summary>
        /// The deflection inputs of the level: the ordinary one and the fire one.
        /// </summary>
        public List<(InputParams, InputParams)> UpperDeflectionLimits { get; } = new List<(InputParams, InputParams)>();

        /// <summary>
        /// The worst check ratio of all beams (0 when none).
        /// </summary>
        public double MaxCheck => BeamChecks == null ? 0 : BeamChecks.SelectMany(b => b.ProfileResult).Select(r => r.Check).DefaultIfEmpty(0).Max();

        /// <summary>
        /// True when the check of every beam passes.
        /// </summary>
        public bool AllVerified => BeamChecks == null || BeamChecks.All(b => b.Status);
    }
}
