/*
 * Serializable check-results record holding the per-level results and the selected profile type.
 */
using Pelvilor.DataModel.Profiles;
using System.Runtime.Serialization;

namespace Pelvilor.CalcController.Universal
{
    [DataContract]
    public class UniversalModuleResults : IUniversalModuleResults, ICheckResults
    {
        [DataMember]
        public System.Collections.Generic.List<LevelResults> LevelResults { get; set; }

        [DataMember]
        public ProfileType SelectedProfileType { get; set; } = ProfileType.LATT90or135;
    }
}
