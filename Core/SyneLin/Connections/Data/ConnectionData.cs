// The joint-calculation library's joint data (SyneLin.Connections.Data):
// the members of a joint, the operations that make its plates, bolts, cuts and restraints, and the
// load cases given to the calculation. Only the members the program's joint builders set and the
// calculator reads.
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel;

namespace SyneLin.Connections.Data
{
    public class ConnectionData
    {
        /// <summary>The id of the structure's node the connection stands at.</summary>
        public int NodeId { get; set; }

        public BeamPropertiesCollection BeamProperties { get; } = new BeamPropertiesCollection();

        /// <summary>The operations in the order they were added, each with its command type.</summary>
        public List<KeyValuePair<Guid, object>> Operations { get; } = new List<KeyValuePair<Guid, object>>();

        public object AddOperation(Guid commandType, object operation)
        {
            Operations.Add(new KeyValuePair<Guid, object>(commandType, operation));
            return operation;
        }

        /// <summary>The version of the builder the connection was made with.</summary>
        public int BuilderVersion { get; set; }

        public ConnectionSettings Settings { get; set; } = new ConnectionSettings();

        /// <summary>The operations in the order they run (their ids and commands).</summary>
        public ManufacturingSequenceData ManufacturingSequence { get; set; } = new ManufacturingSequenceData();

        /// <summary>The operations' data by operation id.</summary>
        public ConnectionPropData ConnectionProperties { get; set; } = new ConnectionPropData();

        public ManufacturingSequenceData Manufacturings { get => ManufacturingSequence; set => ManufacturingSequence = value; }

        public ManufacturingSequenceData Sequence => ManufacturingSequence;

        public ConnectionPropData Properties { get => ConnectionProperties; set => ConnectionProperties = value; }

        /// <summary>The groups of parts at one temperature.</summary>
        public IList<SyneLin.Connections.Model.TemperatureComponent> TemperatureComponents { get; } = new List<SyneLin.Connections.Model.TemperatureComponent>();

        /// <summary>Applies a design proposal (the operations a design gives) to the connection's data: its sequence and operations' data replace these.</summary>
        public void ApplyConnectionDesign(ManufacturingSequenceData sequence, ConnectionPropData properties)
        {
            ManufacturingSequence = sequence;
            ConnectionProperties = properties;
        }
    }

    public class BeamPropertiesCollection
    {
        public Dictionary<int, CreateSegmentCommandData> Items { get; } = new Dictionary<int, CreateSegmentCommandData>();

        public void Add(int id, CreateSegmentCommandData segment)
        {
            Items.Add(id, segment);
        }
    }

    public static class ConnectionCmdTypes
    {
        public static readonly Guid FinPlateCommand2Guid = new Guid("6b0e4a0c-2f5e-4a71-9d35-0d1f5c0a0001");
        public static readonly Guid ConnectorGridCommandGuid = new Guid("6b0e4a0c-2f5e-4a71-9d35-0d1f5c0a0002");
        public static readonly Guid CutBeamCommandGuid = new Guid("6b0e4a0c-2f5e-4a71-9d35-0d1f5c0a0003");
        public static readonly Guid GeneralPlateCommandGuid = new Guid("6b0e4a0c-2f5e-4a71-9d35-0d1f5c0a0004");
        public static readonly Guid LateralTorsionalRestraintCommandGuid = new Guid("6b0e4a0c-2f5e-4a71-9d35-0d1f5c0a0005");
        public static readonly Guid CreateSegmentCommandGuid = new Guid("0EFB645E-FF7C-4DA6-BFA1-B7FC2E568C09");
        public static readonly Guid StiffenerCommandGuid = new Guid("6DCB734A-A964-4A82-94B7-1E80B7431D46");
        public static readonly Guid TemperatureCommandGuid = new Guid("52946361-E9C7-4220-A5F2-089CA56B6287");
        public static readonly Guid AddedMemberCommandGuid = new Guid("6b0e4a0c-2f5e-4a71-9d35-0d1f5c0a0006");
        public static readonly Guid DissipativeZoneCommandGuid = new Guid("6b0e4a0c-2f5e-4a71-9d35-0d1f5c0a0007");
        public static readonly Guid CreateBasePlateCommandGuid = new Guid("EAD93A8B-8559-5264-B93F-D4F3BDB7DC00");
    }

    public enum PlacementDefinitionType { FromGlobalCoordinates, Lcs, RelativeToStructure, Points, AxisDirections, AxisSegment, RotationAngles }

    /// <summary>What an added member is placed relative to.</summary>
    public enum MemberRelatedTo { Structure }

    public enum ForcesIn { EndPoint, StartPoint, Bolts, Node, Position }

    /// <summary>Where a part stands: to the right or left (of a plate's centre line, the mezzanine joints' names), on
    /// one side of a member or both, placed by the program (Auto) or by the user (Custom).</summary>
    [Flags]
    public enum PositionCode { Rightwards = 0, Leftwards = 1, Auto = 2, LeftSide = 4, RightSide = 8, BothSides = LeftSide | RightSide, Custom = 16, Front = 32, Rear = 64, FrontAndRear = Front | Rear, Center = 128 }

    public enum PositionRelatedTo { CntPlate }

    public enum CoordinateSystemMethod { AlwaysShear }

    /// <summary>How a bolt grid carries shear; TypeB is a preloaded (slip-resistant) grid; a Follow grid's results are read
    /// among the preloaded bolts'.</summary>
    public enum BoltShearType { AfterSlip, None, Bearing, Normal, SHEAR, PRELOADED_SHEAR, Preload, Friction, TypeB, Category_A, Category_B, Category_C, DistortationalStiffness, ShearLoadFromConnectedPart, ShankInShearPlane, ThreadsInShearPlane, ThreadsOutShearPlane, MixtShankThreadsShearPlane, Follow }

    /// <summary>A weld's kind, as flags: a fillet on one or both sides, a full or partial butt, a fillet over a butt, intermittent;
    /// the kinds of a welded cross-section's welds (bevel, partial penetration from the rear, at a haunch, rear fillet, contact,
    /// the butt grooves and corner welds). The pairs of names are one kind under the names the section converters use.</summary>
    [Flags]
    public enum WeldTypeCode
    {
        NoWeld = 0, None = 0, Fillet = 1, DoubleFillet = 2, Butt = 4, PartialPenetrationButt = 8, FilletButt = 16, Intermittent = 32, CopedFlatBar = 64,
        FilletDouble = DoubleFillet, CornerFillet = Fillet, CornerDoubleFillet = DoubleFillet, Pjp = PartialPenetrationButt,
        Bevel = 128, ButtSingleBevel = Bevel, ButtDoubleBevel = 256, PjpRear = 512, LengthAtHaunch = 1024, FilletRear = 2048, Contact = 4096,
        JSquareGroove = 8192, JGroove = 16384, VGroove = 32768, UGroove = 65536, CornerConcave = 131072, CornerFlush = 262144,
        Type1A = 524288, Type2 = 1048576, ContourPart = 2097152, BlockVertex = 4194304, Vertex = 8388608,
        Coped = 16777216, Hollow = 33554432, DoubleBevelFillet = 67108864, PartialPenetrationBevel = 134217728, IntermittentWeld = Intermittent, CONTACT = Contact,
        SquareButt = 268435456, BoltRing = 536870912, Corner = CornerFillet, DoubleBevel = ButtDoubleBevel,
        NotSpecified = NoWeld, IgnoreWeld = 1073741824,
        // The names the connection's checks use: a weld on both sides, one that stands at the second
        // (rear) plate side, and a weld of no known kind (a flag of its own).
        ET_Double = DoubleFillet, ET_ShearTensionCon = FilletRear, ET_Unknown = int.MinValue,
    }

    public enum Fastener { Bolt, Weld, BoltAssembly }

    public enum CutMethod { BoltsColumn, BoltsPlate, NotGiven, Surface, Perpendicular = NotGiven }

    public enum PlateShapeCode { HorizontalShape, Rectangular, Triangular, Chamfer, Circle, OwnerShape, Rectangle = Rectangular, Polygon = OwnerShape }

    /// <summary>The kind of a part of a connection, as flags: a plate of a member (flange, web, the bearing member's
    /// column plates), a plate the connection adds (stiffener, rib, end, base, cap, cleat, tongue, doubler, widener...),
    /// timber parts, a negative volume, and the kinds of a plate's area the analysis marks (arcs, edge and ending
    /// stiffeners).</summary>
    [Flags]
    public enum ConnectionPartType : long
    {
        Unknown = 0, Unspecified = Unknown, Beam_Web = 1L << 0, Plate = 1L << 1, NegativeVolume = 1L << 2, Stiffener = 1L << 3, Rib = 1L << 4,
        Widener = 1L << 5, Other = 1L << 6, Column_Web = 1L << 7, Original = 1L << 8, OpeningPlate = 1L << 9, ExternalPlate = 1L << 10,
        Doubler = 1L << 11, Column_TopFlange = 1L << 12, Column_BottomFlange = 1L << 13, Beam = 1L << 14, Web = 1L << 15,
        UserDefinedSS = 1L << 16, UserDefined = 1L << 17, TonguePlate = 1L << 18, TimberGusset = 1L << 19, TimberConnectingPlate = 1L << 20,
        TimberBase = 1L << 21, StiffnerInCut = 1L << 22, MemberPlate = 1L << 23, InsertedPlate = 1L << 24, Flange = 1L << 25,
        EndingStiffener = 1L << 26, EdgeStiffener = 1L << 27, Diagonal = 1L << 28, ConnectingElement = 1L << 29, CleatOfBeam = 1L << 30,
        Cleat = 1L << 31, CapPlate = 1L << 32, BasePlate = 1L << 33, Auxiliary = 1L << 34, Arc = 1L << 35, General = 1L << 36,
        Circular = 1L << 37, ArcSegment = 1L << 38, BeamArc = 1L << 39, RodWeld = 1L << 40, RetainedPerpendicular = 1L << 41,
    }

    /// <summary>What a plate's location is given to: the joint (Neither, in older data), a member, a plate, or a
    /// coordinate system of its own (Column, in older data).</summary>
    public enum PlateRelatedTo { FlangesCntLine, ToJoint, ToMember, ToPlate, AlignedToLcs, Neither = ToJoint, Column = AlignedToLcs }

    /// <summary>A connected member of the joint.</summary>
    public class CreateSegmentCommandData : ConnectionCmdData
    {
        /// <summary>The member's cross-section.</summary>
        public CI.StructModel.Libraries.CrossSection.ICrossSection CrossSection { get; set; }

        /// <summary>True for the joint's bearing member.</summary>
        public bool IsBearing { get; set; }

        /// <summary>True for a member continuous through the joint.</summary>
        public bool IsContinuous { get; set; }

        /// <summary>Where the joint lies along the whole member (0 its start, 1 its end).</summary>
        public double RelativePosition { get; set; }

        public string CrossSectionType { get; set; }

        public double InsertPointOnRefLine { get; set; }

        public PlacementDefinitionType PlacementDefinition { get; set; }

        public double AngleAlpha { get; set; }

        public double AngleBeta { get; set; }

        public double Length { get; set; }

        public double TheoreticalLengthY { get; set; }

        public double TheoreticalLengthZ { get; set; }

        public ForcesIn ForceIn { get; set; }

        public double EccentricityBeginY { get; set; }

        public double EccentricityEndY { get; set; }

        /// <summary>The member's material where the section's name needs one.</summary>
        public string MaterialName { get; set; }

        /// <summary>Where the member is supported in the analysis: 0 none, 1 right, 2 left, 3 both sides.</summary>
        public int SupportCode { get; set; }

        public SyneLin.Connections.Model.BeamSegmentEndFlags SegmentEndBehavior { get; set; }

        /// <summary>How the member is aligned to a plate of another member (Unknown: not aligned).</summary>
        public AlignmentType Alignment { get; set; }

        public AlignedToPlateData AlignedToPlate { get; set; } = new AlignedToPlateData();
    }

    public enum AlignmentType { Unknown }

    /// <summary>The member (its operation id) whose plate a member is aligned to.</summary>
    public class AlignedToPlateData
    {
        public int MemberId { get; set; }
    }

    public class ValueCount
    {
        public double Value { get; set; }

        public static ValueCount Create(double value)
        {
            return new ValueCount { Value = value };
        }
    }

    /// <summary>
    /// Bolt rows or columns: positions from the plate's centre line (m). Given as numbers, the
    /// first is a position and each next one the step from the one before.
    /// </summary>
    public class NumberGroups
    {
        public IList<double> Positions { get; private set; }

        public static NumberGroups Create(IEnumerable<double> firstAndSteps)
        {
            var positions = new List<double>();
            foreach (var value in firstAndSteps)
            {
                positions.Add(positions.Count == 0 ? value : positions[positions.Count - 1] + value);
            }

            return new NumberGroups { Positions = positions };
        }

        public static NumberGroups Create(List<ValueCount> positions)
        {
            return new NumberGroups { Positions = positions.Select(x => x.Value).ToList() };
        }
    }

    public class AnchoringEditorData2
    {
        /// <summary>The editors of the bolt grids, one a grid in the grids' order.</summary>
        public List<object> BoltGridEditors { get; set; } = new List<object>();

        public static AnchoringEditorData2 Default => new AnchoringEditorData2();
    }

    /// <summary>A bolt pattern of rows and columns; a symmetric pattern is mirrored about the centre line.</summary>
    public class FasteningData : ConnectionCmdData
    {
        public AnchoringEditorData2 AnchoringEditor2 { get => EditorData; set => EditorData = value; }

        public NumberGroups Cols { get; set; }

        public PositionRelatedTo ColsPosition { get; set; }

        public Symmetry ColsSymmetry { get; set; }

        public CoordinateSystemMethod CoordinateSystem { get; set; }

        public string FastenerName { get; set; }

        public NumberGroups Rows { get; set; }

        public PositionRelatedTo RowsPosition { get; set; }

        public Symmetry RowsSymmetry { get; set; }

        public BoltShearType BoltInteraction { get; set; }

        public AnchoringEditorData2 EditorData { get; set; }
    }

    /// <summary>A weld of an operation; in the analysis model also the weld's data the code bridges read.</summary>
    public class WeldData : ConnectionCmdData, SyneLin.ConnectionCalculator.IWeldData
    {
        public WeldTypeCode WeldType { get; set; }

        public double Size { get; set; }

        /// <summary>The weld's material: "#id" of a project material, or a library name.</summary>
        public string WeldMaterialName { get; set; }

        public double Fuw { get; set; }

        public SyneLin.Connections.Model.IOpenWeld Weld { get; set; }

        public string MaterialName { get; set; }

        public double ConnectedMatFu { get; set; }

        public double Length { get; set; }

        public IList<SyneLin.Connections.Model.IWeldable> ConnectedParts { get; set; }

        public SyneLin.MprlModel.Material.CHN.WeldLoadTypeCHN WeldLoadTypeCHN => (Weld?.Material?.WeldingMaterial as CI.StructModel.Libraries.Material.CHN.IWeldingMaterialCHN)?.Loading ?? SyneLin.MprlModel.Material.CHN.WeldLoadTypeCHN.Static;

        public double BeginOffset { get; set; }

        public double EndOffset { get; set; }

        public double IntermittentGap { get; set; }

        public double IntermittentLength { get; set; }
    }

    /// <summary>A fin plate welded to the related member and bolted to Member1.</summary>
    public class FinPlateData : ConnectionCmdData
    {
        /// <summary>Bolted or welded to the supported member, as the caller's own enum.</summary>
        public Enum ConnectionType { get; set; }

        public bool CreateNotch { get; set; }

        public double Gap { get; set; }

        public string Member1 { get; set; }

        public string Member1Part { get; set; }

        public double OffsetBottom { get; set; }

        public double OffsetTop { get; set; }

        public double Overlap { get; set; }

        public PositionCode PositionCode { get; set; }

        public string PlateMaterialName { get; set; }

        public string RelatedMember { get; set; }

        public double Thickness { get; set; }

        public FasteningData Fastening { get; set; }

        public WeldData PlateWeld { get; set; }

        public WeldData MemberWeld { get; set; }
    }

    public class ConnectorGridData : ConnectionCmdData
    {
        public Fastener FastenerType { get; set; }

        public FasteningData Fastening { get; set; }

        public string ConnectedPlatesPath { get; set; }
    }

    public class CutBeamData : ConnectionCmdData
    {
        public string CuttingObjectPath { get; set; }

        public CutMethod Method { get; set; }

        public string ModifiedObjectPath { get; set; }

        public double Offset { get; set; }

        public WeldData Weld { get; set; }

        public WeldData FlangesWeld { get; set; }
    }

    public class GeneralPlateData : ConnectionCmdData
    {
        public string PlateMaterialName { get; set; }

        public double Thickness { get; set; }

        public PlateShapeCode Shape { get; set; }

        public double ShapeParam1 { get; set; }

        public double ShapeParam2 { get; set; }

        public double ShapeParam3 { get; set; }

        public double ShapeParam4 { get; set; }

        public WeldData Weld { get; set; }

        public SyneLin.ConnectionService.Model.Point3D LocJointPoint { get; set; }

        public SyneLin.ConnectionService.Model.Point3D LocJointRotation { get; set; }

        public PositionCode LocLocation { get; set; }

        public string LocMemberPath { get; set; }

        public string LocPlatePath { get; set; }

        public ConnectionPartType LocType { get; set; }

        public PlateRelatedTo LocRelatedTo { get; set; }

        public double LocXposition { get; set; }

        public double LocYposition { get; set; }

        public double LocPitch { get; set; }

        public double LocRotation { get; set; }

        public bool LocIsWelded { get; set; }

        /// <summary>The edge of the plate it is related to (from 0).</summary>
        public int PlateEdgeInx { get; set; }

        /// <summary>The plate's system: its origin, then its three axes (12 numbers).</summary>
        public List<double> CoordSystem { get; set; } = new List<double>();

        /// <summary>The outline of a polygonal plate.</summary>
        public SyneLin.GeometricItems.Region CustomGeometry { get; set; }

        public string OriginalModelId { get; set; }

        public PlateType PlateType { get; set; }
    }

    /// <summary>A lateral-torsional restraint of a member's plate.</summary>
    public class LateralTorsionalRestraintData : ConnectionCmdData
    {
        public string RestrainedPlatePath { get; set; }

        /// <summary>The restrained plate of a member: its path.</summary>
        public string SupportedPlate { get; set; }

        public bool FullPlateLength { get; set; }

        public double RestraintXposition { get; set; }

        public double RestraintLength { get; set; }

        public CI.StructModel.Structure.RestraintType RestraintType { get; set; }

        public double DiscreteSpacing { get; set; }

        public CI.StructModel.Structure.SupportTypeInDirrection TorsionalRestraintType { get; set; }

        public double TorsionalRestraintStiffness { get; set; }

        public CI.StructModel.Structure.SupportTypeInDirrection LateralRestraintType { get; set; }

        public double LateralRestraintStiffness { get; set; }
    }

    /// <summary>Internal forces on a member of the joint (N, N m).</summary>
    public class InternalForceOnSegmentData
    {
        public int BeamSegmentId { get; set; }

        /// <summary>The member's reference point the forces act at (its id).</summary>
        public int Position { get; set; }

        public double N { get; set; }

        public double Qy { get; set; }

        public double Qz { get; set; }

        public double Mx { get; set; }

        public double My { get; set; }

        public double Mz { get; set; }
    }

    /// <summary>One load case of the joint: the forces on its members.</summary>
    public class CalcCaseData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public List<InternalForceOnSegmentData> ForcesOnSegments { get; set; }

        public List<InternalForceOnSegmentData> ForcesPercentageOnSegments { get; set; }
    }
}
