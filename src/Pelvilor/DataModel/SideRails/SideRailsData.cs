/*
 * Holds the inputs for a side rail calculation. SideRailsData2 gathers loads, cladding, struts,
 * geometry, calculation settings and per-profile extended data, and the geometry nests
 * subgeometries made of rows and columns. The nested geometry and extended data types carry
 * DataContract attributes, with every property marked as a data member. SideRailsData2 and
 * SideRailsCalculationSettings carry no such attributes.
 */
using System.Runtime.Serialization;
using Pelvilor.DataModel.Purlins;
using System;
using static System.Math;
using Pelvilor.DataModel.SideRails.Legacy;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.DataModel.SideRails
{
    public class SideRailsData2
    { 
        public int Version { get; set; }
        public CountryCode CountryCode { get; set; }
        public int BayCount { get; set; }
        public double BayLength { get; set; }
        public double Centres { get; set; }
        public WallCladdingType CladdingType { get; set; }
        public double CladdingWeight { get; set; }
        public double DeflectionLimit { get; set; }
        public bool IsExtendedInput { get; set; }
        public bool IsNormalForceEnabled { get; set; }
        public bool[] IsStrutEnabled { get; set; }
        public TalvedexSystem TalvedexSystem { get; set; }
        public double NormalForce { get; set; }
        public StabilityRestriction OuterFlangeStability { get; set; }
        public Struts Struts { get; set; }
        public double WindPressure { get; set; }
        public double WindUplift { get; set; }
        public SideRailsGeometryData Geometry { get; set; }
        public SideRailsCalculationSettings CalculationSettings { get; set; }
        public SideRailsExtendedData[] ExtendedData { get; set; }
        public bool DoubleSpanArrangement { get; set; }
        public WindLoad WindData { get; set; }
        public string ProjectNote { get; set; }
        public FireResistanceData FireResistanceData { get; set; }
        public CombinationsAndLoadCases CombinationsAndLoadCases { get; set; }

        /// <summary>
        /// MemberwiseClone copies fields one level deep. Arrays such as IsStrutEnabled and
        /// ExtendedData, and objects such as Geometry and CalculationSettings, stay shared, so
        /// changing their contents through the copy also changes the original. Only reassigning a
        /// property affects just one side.
        /// </summary>
        public SideRailsData2 ShallowCopy()
        {
            return MemberwiseClone() as SideRailsData2;
        }
    }



    public class SideRailsCalculationSettings
    {
        /// <summary>
        /// The getter builds a new instance with new arrays on every read, so a caller may change
        /// the returned settings without affecting later reads of Default. Properties not set here
        /// keep their type defaults: Distorsion, SimpleButtBeam and CustomMcrCoef are false, and
        /// C1e through C3i are zero.
        /// </summary>
        public static SideRailsCalculationSettings Default => new SideRailsCalculationSettings()
        {
            StiffForDefl = StiffnessesType.Full,
            AlphaBetaA = new [] { 0.7, 0.6, 0.6 },
            AlphaMfz = new[] { 0.5, 0.4, 0.4 },
            SlendernessLimLower = new[] { 1, 24.28, 27.5 },
            SlendernessLimUpper = 60,
            CWRF = 0.5,
            IsEta = false,
            AlphaZg = 1,
            Eta = new double[] { 0.54, 0.66, 0.66, 0.75, 0.75, 0.4, 0.5, 0.69, 0.69, 0.69 },
            CheckedConditions = CheckedCond.C1 | CheckedCond.C2 | CheckedCond.C3
        };

        public StiffnessesType StiffForDefl { get; set; }
        [IgnoreRevertProperty]
        public bool Distorsion { get; set; }
        public double [] AlphaBetaA { get; set; }
        public double[] AlphaMfz { get; set; }
        public double[] SlendernessLimLower { get; set; }
        public double SlendernessLimUpper { get; set; }
        public double CWRF { get; set; }
        public bool IsEta { get; set; }
        /// <summary>
        /// In Default this array has ten entries while IsEta is false.
        /// </summary>
        public double[] Eta { get; set; }
        public bool SimpleButtBeam { get; set; }
        public bool CustomMcrCoef { get; set; }
        public double C1e { get; set; }
        public double C2e { get; set; }
        public double C3e { get; set; }
        public double C1i { get; set; }
        public double C2i { get; set; }
        public double C3i { get; set; }
        public double AlphaZg { get; set; }
        public CheckedCond CheckedConditions { get; set; }
    }

    /// <summary>
    /// Because the class has DataContract, only members marked DataMember are serialized; here that
    /// is all four properties.
    /// </summary>
    [DataContract]
    public class SideRailsExtendedData
    {
        [DataMember]
        public string Profile { get; set; }
        [DataMember]
        public int StrutsCount { get; set; }
        [DataMember]
        public double WindPressure { get; set; }
        [DataMember]
        public double WindUplift { get; set; }
    }

    [DataContract]
    public class SideRailsGeometryData
    {
        [DataMember]
        public SideRailsSubGeometryData[] SubGeometries { get; set; }
        [DataMember]
        public bool HasEavesBeam { get; set; }
    }

    /// <summary>
    /// Rows and Columns are separate arrays, and nothing in these types ties the length of one to
    /// the other.
    /// </summary>
    [DataContract]
    public class SideRailsSubGeometryData
    {
        [DataMember]
        public SideRailsRowData[] Rows { get; set; }
        [DataMember]
        public SideRailsColumnData[] Columns { get; set; }
    }

    [DataContract]
    public class SideRailsRowData
    {
        [DataMember]
        public double Height { get; set; }
        [DataMember]
        public bool IsHole { get; set; }
        [DataMember]
        public bool IsStiffened { get; set; }
    }

    [DataContract]
    public class SideRailsColumnData
    {
        [DataMember]
        public double Width { get; set; }             
    }
}
