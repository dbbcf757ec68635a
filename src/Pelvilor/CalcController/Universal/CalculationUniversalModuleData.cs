/*
 * Holds the inputs and intermediate values of one universal-module calculation as settable
 * properties: cross-section lists, critical combinations, per-member points and results keyed by
 * an integer, a checks mapper, check results and 3D reactions.
 */
using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Results;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.CalcController.Universal
{
    public class CalculationUniversalModuleData
    {
        public int MaxLevel { get; set; }
        
        public List<ProfileChars[]> CssList { get; set; }
        
        public IList<CombinationCritical> Combinations{ get; set; }

        public IDictionary<int, List<MemberImportantPoint>> PointsOnMember { get; set; }

        public IDictionary<int, IDictionary<string, BeamResults>> ResultsSWOnMember { get; set; }
        public List<BeamResults> MembersResultsCombination { get; set; }
        
        /// <summary>
        /// Created along with the object, so it is non-null until something assigns null.
        /// </summary>
        public ChecksMapper checkMapHelper { get; set; } = new ChecksMapper();
        
        public List<ProfileMemberWeight> SortedProfilesMembersWeight {  get; set; }

        public ICheckResults Results { get; set; }
        
        /// <summary>
        /// Data and IndexLevelResults can only be assigned from code inside the same assembly.
        /// </summary>
        public UniversalData Data { get; internal set; }
        
        public int IndexLevelResults { get; internal set; }
        
        public IProfileTypeSettings ViewModel { get; set; }
        
        public LoadCasesModelReaction3D Reactions { get; set; } = new LoadCasesModelReaction3D();
    }

    public class ProfileMemberWeight
    {
        /// <summary>
        /// All three setters are internal, so outside the assembly an instance is read-only.
        /// </summary>
        public ProfileChars[] ProfileChars {  get; internal set; }
        
        public double[] Weight { get; internal set; }
        
        public double SumWeight { get; internal set; }
    }
}
