using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check results of one connection, as the connection engine fills them and the mezzanine
    /// floor's ConnectionResult holds them: one entry per plate, bolt (plain, preloaded,
    /// anchor, timber), weld, concrete block and base plate shear, keyed by the item's id, the bolt
    /// types and plate materials used, the summary of each check, and the analysis, deformation,
    /// buckling and stiffness results by load case.
    /// </summary>
    public class CheckResultsData
    {
        /// <summary>
        /// New, empty results (each call gives its own).
        /// </summary>
        public static CheckResultsData Default => new CheckResultsData();

        /// <summary>
        /// The code the checks were made to, and its American subcode.
        /// </summary>
        public CodeType CodeType { get; set; }

        public AmericanSubcode AmericanSubcode { get; set; }

        /// <summary>
        /// The analysis nonconformities of the connection, as summary lines.
        /// </summary>
        public IList<SummaryCheckResData> Nonconformity { get; set; } = new List<SummaryCheckResData>();

        public CostEstimationResults CostEstimationResults { get; set; } = new CostEstimationResults();

        public Dictionary<int, BoltInfoResDataInfo> PreBoltsInfo { get; set; } = new Dictionary<int, BoltInfoResDataInfo>();

        public Dictionary<int, BoltInfoResDataInfo> BoltsAnchorInfo { get; set; } = new Dictionary<int, BoltInfoResDataInfo>();

        public Dictionary<int, WeldInfoResDataInfo> WeldsInfo { get; set; } = new Dictionary<int, WeldInfoResDataInfo>();

        public Dictionary<int, PlateCheckResData> Plates { get; set; } = new Dictionary<int, PlateCheckResData>();

        public Dictionary<int, BoltCheckResData> Bolts { get; set; } = new Dictionary<int, BoltCheckResData>();

        public Dictionary<int, WeldCheckResData> Welds { get; set; } = new Dictionary<int, WeldCheckResData>();

        public Dictionary<int, SummaryCheckResData> Summary { get; set; } = new Dictionary<int, SummaryCheckResData>();

        public Dictionary<int, BoltInfoResDataInfo> BoltsInfo { get; set; } = new Dictionary<int, BoltInfoResDataInfo>();

        public Dictionary<int, PlateInfoResDataInfo> PlatesInfo { get; set; } = new Dictionary<int, PlateInfoResDataInfo>();

        public Dictionary<int, BoltCheckResData> PreBolts { get; set; } = new Dictionary<int, BoltCheckResData>();

        public Dictionary<int, BoltCheckResData> BoltsAnchor { get; set; } = new Dictionary<int, BoltCheckResData>();

        public Dictionary<int, BoltCheckResData> BoltsAnchorCompression { get; set; } = new Dictionary<int, BoltCheckResData>();

        public Dictionary<int, BoltCheckResData> BoltsTimber { get; set; } = new Dictionary<int, BoltCheckResData>();

        public Dictionary<int, ConcreteBlockCheckResData> ConcreteBlocks { get; set; } = new Dictionary<int, ConcreteBlockCheckResData>();

        public Dictionary<int, BasePlateShearCheckResData> BasePlateShear { get; set; } = new Dictionary<int, BasePlateShearCheckResData>();

        public Dictionary<int, PlateCheckLocalDeformation> PlatesDeformation { get; set; } = new Dictionary<int, PlateCheckLocalDeformation>();

        public Dictionary<int, BucklingCheckData> Bucklings { get; set; } = new Dictionary<int, BucklingCheckData>();

        public Dictionary<int, AnalysisCheckResData> Analysis { get; set; } = new Dictionary<int, AnalysisCheckResData>();

        public Dictionary<int, StiffnessChekData> Stiffness { get; set; } = new Dictionary<int, StiffnessChekData>();

        /// <summary>
        /// The stiffness results under the editor's name (all components), and those of the axial
        /// component alone, by the same keys.
        /// </summary>
        public Dictionary<int, StiffnessChekData> Stiffnesess { get => Stiffness; set => Stiffness = value; }

        public IDictionary<int, StiffnessChekData> StiffnesessAxial => Stiffness?.Where(s => s.Value.ComponentId == StiffnessChekData.LoadComponent.N).ToDictionary(s => s.Key, s => s.Value);

        /// <summary>
        /// The timber bolts' checks under the editor's name.
        /// </summary>
        public Dictionary<int, BoltCheckResData> BoltCheckResDataTimbers { get => BoltsTimber; set => BoltsTimber = value; }

        /// <summary>
        /// The fatigue checks of the members' cuts and of the plates' section lines, by the item's id.
        /// </summary>
        public Dictionary<int, FatigueCheckResData> FatigueChecks { get; set; } = new Dictionary<int, FatigueCheckResData>();

        public Dictionary<int, FatigueCheckResData> FatigueSectionsChecks { get; set; } = new Dictionary<int, FatigueCheckResData>();

        public Dictionary<int, AnalysisCheckResData> TotalCapacity { get; set; } = new Dictionary<int, AnalysisCheckResData>();
    }
}
