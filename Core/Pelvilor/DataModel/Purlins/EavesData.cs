using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Pelvilor.CalcController;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// Saved input of the eaves beam, held by SideRailsEavesBeamModel.
    /// </summary>
    [DataContract]
    public class EavesData
    {
        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public CountryCode CountryCode { get; set; }

        [DataMember]
        public double Centres { get; set; }

        [DataMember]
        public double BeamLength { get; set; }

        [DataMember]
        public double CladdingWeight { get; set; }

        [DataMember]
        public DataType SameSpanDataType { get; set; }

        [DataMember]
        public SameSpanData ReferencedSameSpan { get; set; }

        [DataMember]
        public string ReferencedSameSpanPath { get; set; }

        [DataMember]
        public LoadData RoofLoad { get; set; }

        [DataMember]
        public double VerticalDeflectionLimit { get; set; }

        [DataMember]
        public double VerticalDeflectionLimit2 { get; set; }

        [DataMember]
        public Struts Struts { get; set; }

        [DataMember]
        public DataType WindDataType { get; set; }

        [DataMember]
        public WindLoad ReferencedWindData { get; set; }

        [DataMember]
        public bool IsGutter { get; set; }

        [DataMember]
        public double GutterWidth { get; set; }

        [DataMember]
        public double GutterHeight { get; set; }

        [DataMember]
        public double GutterSelfWeight { get; set; }

        [DataMember]
        public WallCladdingType CladdingType { get; set; }

        [DataMember]
        public double EavesLiningHeight { get; set; }

        [DataMember]
        public double DistanceToSideRails { get; set; }

        [DataMember]
        public double EavesLiningWeight { get; set; }

        [DataMember]
        public double WindPressure { get; set; }

        [DataMember]
        public double WindUplift { get; set; }

        [DataMember]
        public double RoofAngle { get; set; }

        [DataMember]
        public double WallLoadingHeight { get; set; }

        [DataMember]
        public bool IsNormalForceEnabled { get; set; }

        [DataMember]
        public double NormalForce { get; set; }

        [DataMember]
        public StabilityRestriction PurlinStability { get; set; }

        [DataMember]
        public SandwichPanelData SandwichPanelDataPUR { get; set; }

        [DataMember]
        public SandwichPanelData SandwichPanelDataMW { get; set; }

        [DataMember]
        public string ProjectNote { get; set; }

        [DataMember]
        public FireResistanceData FireResistanceData { get; set; }

        [DataMember]
        public SnowLoad SnowData { get; set; }

        [DataMember]
        public bool IsExtendedInput { get; set; }

        [DataMember]
        public double SnowLoadAcc1 { get; set; }

        [DataMember]
        public bool IsSnowLoadAcc1 { get; set; }

        [DataMember]
        public double SnowLoadAcc2 { get; set; }

        [DataMember]
        public bool IsSnowLoadAcc2 { get; set; }

        [DataMember]
        public bool IsSnowDrifts { get; set; }

        [DataMember]
        public SnowDrifts SnowDrifts { get; set; }

        [DataMember]
        public bool IsSnowDriftsAcc1 { get; set; }

        [DataMember]
        public SnowDrifts SnowDriftsAcc1 { get; set; }

        [DataMember]
        public bool IsSnowDriftsAcc2 { get; set; }

        [DataMember]
        public SnowDrifts SnowDriftsAcc2 { get; set; }

        [DataMember]
        public CombinationsAndLoadCases CombinationsAndLoadCases { get; set; }

        [DataMember]
        public EavesCalculationSettings CalculationSettings { get; set; }

        /// <summary>
        /// The last check results; not saved with the input.
        /// </summary>
        public ICheckResults Results { get; set; }

        /// <summary>
        /// The load cases (the data's own when null) by their type, with their factors; the first of
        /// each type.
        /// </summary>
        public IDictionary<TypeOfLoadCase, LoadCase> GetLoadCaseCoefficients(IList<LoadCase> loadCases)
        {
            return (loadCases ?? CombinationsAndLoadCases.LoadCases).GroupBy(lc => lc.TypeOfLoadCase).ToDictionary(g => g.Key, g => g.First());
        }
    }
}
