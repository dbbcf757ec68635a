using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class NegativeVolumeLibCmdTests
    {
        private const int Shift = 10000;

        private static (NegativeVolumeLibCmd Cmd, LibItemData Data, SelfConnectionEditorContextProvider Context) Command(NvolType type)
        {
            var (model, _, _) = GeneralWeldLibCmdTests.Connection();
            var data = new ConnectionDataContract();
            data.CrossSections[4] = new SyneLin.WsLibCssService.CrossSectionData();
            var context = new SelfConnectionEditorContextProvider(data, model);
            var cmd = new NegativeVolumeLibCmd(context, type);
            var def = new LibItemDefine();
            cmd.CreateMyDefine(def);
            return (cmd, def.InitData, context);
        }

        [Fact]
        public void MemberVolume_CarriesTheAddedMembersSectionAndPlacementToTheCommandData()
        {
            var (cmd, libData, context) = Command(NvolType.Member);
            var source = new NegativeVolumeData
            {
                NvolType = NvolType.Member,
                AddedMemberData = new AddedMemberData { CrossSectionType = "#4", Origin = new LcsOrigin { X = 0.1, Z = -0.2 }, Length = 0.3, RotationZ = 0.5 },
            };
            cmd.FromCM(libData, source, context);

            var target = new NegativeVolumeData();
            cmd.ToCM(target, libData, context);
            Assert.Equal(NvolType.Member, target.NvolType);
            Assert.Equal("#4", target.AddedMemberData.CrossSectionType);
            Assert.Equal(-0.2, target.AddedMemberData.Origin.Z);
            Assert.Equal(0.3, target.AddedMemberData.Length);
            Assert.Equal(0.5, target.AddedMemberData.RotationZ);
        }

        [Fact]
        public void PlateVolume_IsACut_AndEachTypeHidesTheOthersFields()
        {
            var (cmd, libData, context) = Command(NvolType.GeneralPlate);
            var plate = new GeneralPlateData
            {
                PlateType = PlateType.General, Shape = PlateShapeCode.Rectangle, ShapeParam1 = 0.1, ShapeParam2 = 0.1, ShapeParam3 = 0.05, ShapeParam4 = 0.05, Thickness = 0.02,
                LocRelatedTo = PlateRelatedTo.AlignedToLcs, CoordSystem = { 0, 0, 0.1, 1, 0, 0, 0, 1, 0, 0, 0, 1 },
            };
            cmd.FromCM(libData, new NegativeVolumeData { NvolType = NvolType.GeneralPlate, GeneralPlateData = plate }, context);
            // The plate's values go to the plate's fields, shifted (its ToCM builds WPF points, which do not run here).
            Assert.Equal(PlateType.Cut, libData.ReadEnum<PlateType>((int)GeneralPlateLibCmd.myID.PlateType + Shift));
            Assert.Equal(0.1, libData.ReadDouble((int)GeneralPlateLibCmd.myID.ShapeRectB1 + Shift));

            var ret = new ValidateResult();
            cmd.MyValidate(false, libData, context, ret);
            Assert.True(ret.UnVisibility[(int)AddedMemberCmd.myID.Length]);
            Assert.True(ret.UnVisibility[PlateDataSubLib.MaterialId]);

            // Chosen as a member, the plate's fields (shifted) and its material and thickness hide.
            libData.WriteEnum((int)NegativeVolumeLibCmd.myIdNvol.NvolType, NvolType.Member);
            ret = new ValidateResult();
            Assert.True(cmd.MyValidate(false, libData, context, ret));
            Assert.True(ret.UnVisibility[(int)GeneralPlateLibCmd.myID.Shape + Shift]);
            Assert.True(ret.UnVisibility[PlateDataSubLib.PlateId]);
            Assert.False(ret.UnVisibility.ContainsKey((int)AddedMemberCmd.myID.Length));
        }
    }
}
