/*
 * Serializable result container for a multi-span assembly. It holds per-beam results, load cases,
 * FEM results keyed by string, a selected profile result number and 3D reactions. DataMember marks
 * each of these properties for data-contract serialization. KnownType registers FemResults so that
 * dictionary values typed as IFemResults can be read back as that concrete class.
 */
using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using System.Runtime.Serialization;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Contains results for multiple spans assembly
    /// </summary>
    /// <remarks>LC are not connected with rafter cross section results LC (RzD x L etc.)
    ///  and also with existing standard LC
    /// </remarks>
    [KnownType(typeof(FemResults))]
    [DataContract]
    public class CantileverResults : ICheckResults
    {
        public CantileverResults()
        {
            
        }

        #region Model data
        [DataMember]
        public List<CantileverBeamResults> BeamResults { get; set; } = new List<CantileverBeamResults>();
        [DataMember]
        public string StrutsType { get; set; }
        [DataMember]
        public StabilityRestriction PurlinStability { get; set; }
        
        [DataMember]
        public IList<LoadingResult> LoadingResults
        {
            get 
            { 
                return m_pLoadCases; 
            }
            set
            {
                m_pLoadCases = value;
            }
        }
        /// <summary>
        /// Starts as an empty list with capacity one, so LoadingResults is non-null on a new
        /// instance until the setter replaces it.
        /// </summary>
        IList<LoadingResult> m_pLoadCases = new List<LoadingResult>(1);
        [DataMember]
        public IDictionary<string,IFemResults> FemResults
        {
            get { return m_pFemResults; }
            set { m_pFemResults = value; }
        }
        /// <summary>
        /// Has no initializer, so FemResults stays null until assigned.
        /// </summary>
        IDictionary<string, IFemResults> m_pFemResults;
        [DataMember]
        public int SelectedProfileResults
        {
            get { return m_pSelectedPurlinId; }
            set { m_pSelectedPurlinId = value; }
        }
        int m_pSelectedPurlinId;
        [DataMember]
        public LoadCasesModelReaction3D Reactions
        {
            get { return m_pReactions; }
            set { m_pReactions = value; }
        }
        /// <summary>
        /// Created empty with the instance, so Reactions is never null before a setter call.
        /// </summary>
        LoadCasesModelReaction3D m_pReactions = new LoadCasesModelReaction3D();
        #endregion Model data

    }
}
