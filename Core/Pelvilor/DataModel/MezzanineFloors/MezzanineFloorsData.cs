using System.Collections.Generic;
using System.Runtime.Serialization;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.DataModel.MezzanineFloors
{
    /// <summary>
    /// All input of a mezzanine floor (floor beams, girder, column and their connections), as the
    /// mezzanine floor view model saves it and the mezzanine floor controller calculates it.
    /// Beams A lie on the top flange of the girder, beams B on its bottom flange.
    /// </summary>
    [DataContract]
    public class MezzanineFloorsData
    {
        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public MezzanineFloorModule SelectedModule { get; set; }

        [DataMember]
        public CountryCode CountryCode { get; set; }

        [DataMember]
        public double DeadLoad { get; set; }

        [DataMember]
        public double LiveLoad { get; set; }

        [DataMember]
        public double SuplementaryLoad { get; set; }

        [DataMember]
        public bool StorageArea { get; set; }

        [DataMember]
        public LoadingArea LoadingArea { get; set; }

        [DataMember]
        public string ProfileBeamName { get; set; }

        [DataMember]
        public double BeamDeflectionLimit { get; set; }

        [DataMember]
        public double BeamDeflectionLimit2 { get; set; }

        [DataMember]
        public double NormalForce { get; set; }

        [DataMember]
        public double FloorBeamLength { get; set; }

        [DataMember]
        public double FloorBeamCentres { get; set; }

        [DataMember]
        public double FloorBeamLengthOffset { get; set; }

        [DataMember]
        public double Gap { get; set; }

        [DataMember]
        public ConnectionType ConnectionType { get; set; }

        [DataMember]
        public bool Notch { get; set; }

        [DataMember]
        public bool DoubleCleat { get; set; }

        [DataMember]
        public string ProfileGirderBeamName { get; set; }

        [DataMember]
        public StabilityRestriction BeamStabRest { get; set; }

        [DataMember]
        public bool LoadForcesEnabled { get; set; }

        [DataMember]
        public List<LoadForce> LoadForces { get; set; }

        [DataMember]
        public List<DistributedForce> DistributedForces { get; set; }

        [DataMember]
        public List<JointForce> GirderJointLoads { get; set; }

        [DataMember]
        public double LateralBucklingLength { get; set; }

        [DataMember]
        public bool CanChangeLateralBucklingLength { get; set; }

        [DataMember]
        public double BeamConnPlateThickness { get; set; }

        [DataMember]
        public double BeamFinPlateWeldSize { get; set; }

        [DataMember]
        public double FloorBeamLengthA { get; set; }

        [DataMember]
        public double FloorBeamLengthB { get; set; }

        [DataMember]
        public double GirderLength { get; set; }

        [DataMember]
        public StabilityRestriction BeamAStabRest { get; set; }

        [DataMember]
        public StabilityRestriction BeamBStabRest { get; set; }

        [DataMember]
        public StabilityRestriction GirderStabRest { get; set; }

        [DataMember]
        public double BeamADeflectionLimit { get; set; }

        [DataMember]
        public double BeamBDeflectionLimit { get; set; }

        [DataMember]
        public double GirderDeflectionLimit { get; set; }

        [DataMember]
        public double GirderDeflectionLimit2 { get; set; }

        [DataMember]
        public GirderTypeEnum GirderType { get; set; }

        [DataMember]
        public FloorStructureTypeEnum FloorStructureType { get; set; }

        [DataMember]
        public double GirderConnPlateThickness { get; set; }

        [DataMember]
        public double BeamDistToGirderA { get; set; }

        [DataMember]
        public double BeamDistToGirderB { get; set; }

        [DataMember]
        public string ProfileGirderStructureName { get; set; }

        [DataMember]
        public int NumOfGirderConnNuts { get; set; }

        [DataMember]
        public int NumOfConnBoltsColumns { get; set; }

        [DataMember]
        public double DimBetweenGirderConnNuts { get; set; }

        [DataMember]
        public double BetweenPillarAndGirder { get; set; }

        [DataMember]
        public double DistToFirstGirderConnPlateNut { get; set; }

        [DataMember]
        public double LateralBucklingLengthA { get; set; }

        [DataMember]
        public double LateralBucklingLengthB { get; set; }

        [DataMember]
        public string ProfilePillowName { get; set; }

        [DataMember]
        public CrossSectionTypeOfColumn CrossSectionTypeOfColumn { get; set; }

        [DataMember]
        public double StructureFinPlateWeldSize { get; set; }

        [DataMember]
        public double Ss { get; set; }

        [DataMember]
        public bool UseSimpleMy { get; set; }

        [DataMember]
        public double ConnMeshMaxSize { get; set; }

        [DataMember]
        public double ConnWithNotchMeshMaxSize { get; set; }

        [DataMember]
        public Pelvilor.DataModel.CheckedCond CheckedConditionsBeam { get; set; }

        [DataMember]
        public Pelvilor.DataModel.CheckedCond CheckedConditionsGirder { get; set; }

        [DataMember]
        public double C1 { get; set; }

        [DataMember]
        public double C2 { get; set; }

        [DataMember]
        public double C3 { get; set; }

        [DataMember]
        public double Km { get; set; }

        [DataMember]
        public double KmTh { get; set; }

        [DataMember]
        public double Kcp { get; set; }

        [DataMember]
        public double KcpTh { get; set; }

        [DataMember]
        public double GirderLoadPosition { get; set; }

        [DataMember]
        public bool IsGirderLoadPositionWeb { get; set; }

        [DataMember]
        public string ProjectNote { get; set; }

        [DataMember]
        public FireResistanceData FireResistanceData { get; set; }

        [DataMember]
        public int NumberOfStruts { get; set; }

        [DataMember]
        public bool DistorsionBeamA { get; set; }

        [DataMember]
        public bool DistorsionBeamB { get; set; }

        [DataMember]
        public bool DistorsionGirder { get; set; }

        [DataMember]
        public StiffnessesType StiffForDefl { get; set; }

        [DataMember]
        public List<bool> Walls { get; set; }

        [DataMember]
        public List<Beam> BeamsA { get; set; }

        [DataMember]
        public List<Beam> BeamsB { get; set; }

        [DataMember]
        public List<BeamsGroup> BeamsGroupsA { get; set; }

        [DataMember]
        public List<BeamsGroup> BeamsGroupsB { get; set; }

        [DataMember]
        public double LoadWidthOfFirstBeamA { get; set; }

        [DataMember]
        public double LoadWidthOfLastBeamA { get; set; }

        [DataMember]
        public double LoadWidthOfFirstBeamB { get; set; }

        [DataMember]
        public double LoadWidthOfLastBeamB { get; set; }

        [DataMember]
        public CombinationsAndLoadCases CombinationsAndLoadCases { get; set; }

        /// <summary>
        /// Only the top-level values are copied; lists and nested objects stay shared with the
        /// source.
        /// </summary>
        public MezzanineFloorsData ShallowCopy()
        {
            return MemberwiseClone() as MezzanineFloorsData;
        }

        /// <summary>
        /// The floor's area loads by load case: dead (DLr) and supplementary (AL), and, unless only
        /// the permanent ones are asked for, the imposed load of the floor's loading area.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> CalculateSelfWeightAndPermanentLoad(MezzanineFloorsData data, bool permanentOnly)
        {
            var loads = new Dictionary<TypeOfLoadCase, double> { [TypeOfLoadCase.DLr] = data.DeadLoad, [TypeOfLoadCase.AL] = data.SuplementaryLoad };
            if (!permanentOnly)
            {
                loads[TypeOfUILoadCase.IL.GetTypeOfLoadCase(false, data.CountryCode, data.LoadingArea)] = data.LiveLoad;
            }

            return loads;
        }
    }
}
