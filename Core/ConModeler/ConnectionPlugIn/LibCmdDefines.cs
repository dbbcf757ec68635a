using System;
using CI.StructModel.Structure;
using ConModeler.Properties;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The choices the library commands' properties offer.
    /// </summary>
    public static class LibCmdDefines
    {
        /// <summary>A member, or a plate of a member.</summary>
        public static RequiredPartTypeDescritionArray BeamPlateLst => new RequiredPartTypeDescritionArray
        {
            Items = new[]
            {
                new RequiredPartTypeDescrition(RequiredPartType.Beam, Resources.PartType_Beam),
                new RequiredPartTypeDescrition(RequiredPartType.PlateOfBeam, Resources.PartType_PlateOfBeam),
            },
        };

        /// <summary>A member or a plate of a member, or a plate.</summary>
        public static RequiredPartTypeDescritionArray ConnectionPartBeamPlateLst => new RequiredPartTypeDescritionArray
        {
            Items = new[]
            {
                new RequiredPartTypeDescrition(RequiredPartType.Beam, Resources.PartType_Beam),
                new RequiredPartTypeDescrition(RequiredPartType.Plate, Resources.PartType_Plate),
            },
        };

        /// <summary>A member or a plate of a member, a plate, or a work plane.</summary>
        public static RequiredPartTypeDescritionArray ConnectionPartBeamPlatePlaneLst => new RequiredPartTypeDescritionArray
        {
            Items = new[]
            {
                new RequiredPartTypeDescrition(RequiredPartType.Beam, Resources.PartType_Beam),
                new RequiredPartTypeDescrition(RequiredPartType.Plate, Resources.PartType_Plate),
                new RequiredPartTypeDescrition(RequiredPartType.WorkPlane, Resources.PartType_WorkPlane),
            },
        };

        /// <summary>The part a weld's edge or surface is on: a plate, a plate of a member, or a member.</summary>
        public static RequiredPartType[] ItemTypeDefine => new[] { RequiredPartType.Plate, RequiredPartType.PlateOfBeam, RequiredPartType.Beam };

        /// <summary>A plate, or a plate of a member.</summary>
        public static RequiredPartType[] ItemTypePltBeamPltDefine => new[] { RequiredPartType.Plate, RequiredPartType.PlateOfBeam };

        public static GeneralWeldPlacement[] DefWeldPlacementList => Enum.GetValues<GeneralWeldPlacement>();

        public static WeldOrContact[] WeldOrContactDefine => Enum.GetValues<WeldOrContact>();

        /// <summary>How a plate is cut: perpendicular to the cutting part, or along its surface.</summary>
        public static CutMethod[] CutMethodTypeDefine => new[] { CutMethod.Perpendicular, CutMethod.Surface };

        /// <summary>The kinds of a general plate on a member or a plate.</summary>
        public static ConnectionPartType[] RibWidenerDoublerDefine => new[] { ConnectionPartType.Rib, ConnectionPartType.Widener, ConnectionPartType.Doubler };

        public static PlateShapeCode[] ShapeCodeRectCircPolygonDefine => new[] { PlateShapeCode.Rectangle, PlateShapeCode.Circle, PlateShapeCode.Polygon };

        /// <summary>What a general plate's location is given to.</summary>
        public static PlateRelatedTo[] JointMemberPlateDefine => new[] { PlateRelatedTo.ToJoint, PlateRelatedTo.ToMember, PlateRelatedTo.ToPlate, PlateRelatedTo.AlignedToLcs };

        public static PlateType[] GeneralPlateTypeDefine => Enum.GetValues<PlateType>();

        public static PositionCode[] FrontRearDefine => new[] { PositionCode.Front, PositionCode.Rear };

        public static PositionCode[] FrontRearBothDefine => new[] { PositionCode.Front, PositionCode.Rear, PositionCode.FrontAndRear };

        public static PositionCode[] FrontRearBothCenterDefine => new[] { PositionCode.Front, PositionCode.Rear, PositionCode.FrontAndRear, PositionCode.Center };

        /// <summary>The side of a cut that remains.</summary>
        public static PlateSideCode[] PlateSidePlusMininusDefine => new[] { PlateSideCode.Plus, PlateSideCode.Minus };

        /// <summary>The kinds of a lateral-torsional restraint.</summary>
        public static RestraintType[] LTRestraintTypeDefine => Enum.GetValues<RestraintType>();

        /// <summary>The kinds of support in one direction (each once).</summary>
        public static SupportTypeInDirrection[] LTRSupportTypeDirectionDefine => new[] { SupportTypeInDirrection.Free, SupportTypeInDirrection.Rigid, SupportTypeInDirrection.Flexible };

        /// <summary>The shapes of a negative volume.</summary>
        public static SyneLin.Connections.Data.NvolType[] NegativeVolumeTypeDefine => Enum.GetValues<SyneLin.Connections.Data.NvolType>();
    }
}
