using CI.ApplicationSettings.PreDesign;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.WsLib;
using Resources = ConModeler.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>The kinds of member the added member's command makes.</summary>
    public enum AddedMemberType
    {
        /// <summary>An added member.</summary>
        AM,
    }

    /// <summary>
    /// The library command of a member added to the connection: its cross-section, its origin and
    /// length, and its rotations about the axes (the ids AddedMemberTransformations reads: 2, 3 and
    /// 4), copied to and from the added member's data.
    /// </summary>
    public class AddedMemberCmd : LibCommandItem<AddedMemberData>
    {
        public enum myID
        {
            MainGroup = 0,
            Css = 1,
            RotationX = 2,
            RotationY = 3,
            RotationZ = 4,
            Length = 5,
            Origin = 6,
        }

        /// <summary>The command of a member of the given kind (an added member is the only one).</summary>
        public AddedMemberCmd(IConnectionEditorContextProvider contextProvider, AddedMemberType type)
            : base(contextProvider)
        {
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            def.AddGroupe((int)myID.MainGroup, Resources.PropertiesCaption, string.Empty);
            def.AddObject((int)myID.Css, Resources.Cmd_Beam_Css, Resources.Cmd_Beam_CssTT, new CssOpCmdProp(), true, TypeUnit.Length);
            def.AddObject((int)myID.Origin, Resources.Position, string.Empty, new Point3D(), true, TypeUnit.Length);
            def.AddDouble((int)myID.Length, Resources.Length, string.Empty, 0.5, TypeUnit.Length);
            def.AddDouble((int)myID.RotationX, Resources.GenPlate_LocRotation, Resources.GenPlate_LocRotationTT, 0, TypeUnit.Angle);
            def.AddDouble((int)myID.RotationY, Resources.GenPlate_LocRotation, Resources.GenPlate_LocRotationTT, 0, TypeUnit.Angle);
            def.AddDouble((int)myID.RotationZ, Resources.GenPlate_LocRotation, Resources.GenPlate_LocRotationTT, 0, TypeUnit.Angle);
        }

        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
        }

        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
        }

        public override bool MyValidate(bool initialize, LibItemData libData, IConnectionEditorContext context, ValidateResult ret)
        {
            return true;
        }

        public override void FromCM(LibItemData libData, AddedMemberData cmdData, IConnectionEditorContext context)
        {
            libData.WriteObject((int)myID.Css, LibCmdTools.ParseCssId(cmdData.CrossSectionType, context?.DataWs));
            libData.WriteObject((int)myID.Origin, new Point3D { X = cmdData.Origin.X, Y = cmdData.Origin.Y, Z = cmdData.Origin.Z });
            libData.WriteDouble((int)myID.Length, cmdData.Length);
            libData.WriteDouble((int)myID.RotationX, cmdData.RotationX);
            libData.WriteDouble((int)myID.RotationY, cmdData.RotationY);
            libData.WriteDouble((int)myID.RotationZ, cmdData.RotationZ);
        }

        /// <summary>
        /// The cross-section is written as "#id", its id in the connection's sections (the first of
        /// them where none was chosen).
        /// </summary>
        public override void ToCM(AddedMemberData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            int cssId = libData.ReadObject<CssOpCmdProp>((int)myID.Css).CssId;
            if (cssId == 0)
            {
                cssId = System.Linq.Enumerable.First(context.DataWs.CrossSections).Key;
            }

            cmdData.CrossSectionType = $"#{cssId}";
            var origin = libData.ReadObject<Point3D>((int)myID.Origin);
            cmdData.Origin = new LcsOrigin { X = origin.X, Y = origin.Y, Z = origin.Z };
            cmdData.Length = libData.ReadDouble((int)myID.Length);
            cmdData.RotationX = libData.ReadDouble((int)myID.RotationX);
            cmdData.RotationY = libData.ReadDouble((int)myID.RotationY);
            cmdData.RotationZ = libData.ReadDouble((int)myID.RotationZ);
        }
    }
}
