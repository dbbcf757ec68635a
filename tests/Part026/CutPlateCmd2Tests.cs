using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Wrapper;
using SyneLin.WsLib;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class CutPlateCmd2Tests
    {
        [Fact]
        public void CutCommand_CutsTheGeneralPlateByTheContinuousMember()
        {
            var (model, beam, plate) = GeneralWeldLibCmdTests.Connection();
            beam.Position = ConnectedBeamPosition.Continuous;
            plate.Parameters = new GeneralPlateParamWrp(null, new GeneralPlateData { OperationId = 3 });
            var context = new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model);
            var cmd = new CutPlateCmd2(context);
            var def = new LibItemDefine();
            cmd.CreateMyDefine(def);
            LibItemData libData = def.InitData;

            cmd.InitializeOperation(libData, new CutPlateData2(), context, new GeneralWeldLibCmdTests.RoundingSettings());
            var data = new CutPlateData2();
            cmd.ToCM(data, libData, context);

            // The general plate, cut perpendicular to the member, its minus side remaining, no weld added.
            Assert.Equal("PartByOperationId(3)", data.ModifiedObjectPath);
            Assert.Equal("BeamByOperationId(1)", data.CuttingObjectPath);
            Assert.Equal(CutMethod.Perpendicular, data.CutMethod);
            Assert.Equal(PlateSideCode.Minus, data.RemainingPart);
            Assert.Equal(WeldTypeCode.IgnoreWeld, data.Weld.WeldType);
        }

        [Fact]
        public void CleanUp_GivesTheOperationsWeldsTheirLargestSizeRounded()
        {
            var (model, beam, plate) = GeneralWeldLibCmdTests.Connection();
            var context = new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model);
            var cmd = new CutPlateCmd2(context);
            var def = new LibItemDefine();
            cmd.CreateMyDefine(def);
            LibItemData libData = def.InitData;
            libData.WriteObject((int)CutPlateCmd2.myID.ModifiedEntity, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Plate, ActualId = 3 });
            libData.WriteObject((int)CutPlateCmd2.myID.CuttingEntity, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Beam, ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(1, 0) });
            var onPlate = new ConnectionWeld { UniqueId = 20, Welded = new IWeldable[] { plate, beam.Plates[1] } };
            var elsewhere = new ConnectionWeld { UniqueId = 21, Welded = new IWeldable[] { beam.Plates[1], beam.Plates[2] } };
            onPlate.Size = 0.0052;
            elsewhere.Size = 0.009;
            model.Welds[20] = onPlate;
            model.Welds[21] = elsewhere;

            cmd.CleanUpDefaultValues(libData, context, new GeneralWeldLibCmdTests.RoundingSettings());

            // Only the weld on the cut plate counts: 5.2 mm rounds to 5 mm, which it keeps, as does the command's weld.
            Assert.Equal(0.005, onPlate.Size, 9);
            Assert.Equal(0.009, elsewhere.Size, 9);
            Assert.Equal(0.005, libData.ReadObject<WeldDataCmdProp>(105).Size, 9);
        }

        [Fact]
        public void NegativeCutter_LeavesTheWeldUnspecified()
        {
            var (model, beam, plate) = GeneralWeldLibCmdTests.Connection();
            beam.Plates[1].PartType = ConnectionPartType.NegativeVolume;
            beam.Plates[2].PartType = ConnectionPartType.NegativeVolume;
            var context = new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model);
            var cmd = new CutPlateCmd2(context);
            var def = new LibItemDefine();
            cmd.CreateMyDefine(def);
            LibItemData libData = def.InitData;
            libData.WriteObject((int)CutPlateCmd2.myID.ModifiedEntity, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Plate, ActualId = 3 });
            libData.WriteObject((int)CutPlateCmd2.myID.CuttingEntity, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Beam, ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(1, -1) });
            libData.WriteObject(105, new WeldDataCmdProp { WeldType = WeldTypeCode.Fillet, Size = 0.004 });

            var ret = new ValidateResult();
            Assert.True(cmd.MyValidate(false, libData, context, ret));
            Assert.Equal(WeldTypeCode.NotSpecified, libData.ReadObject<WeldDataCmdProp>(105).WeldType);
            Assert.True(ret.UnVisibility[105]);
        }
    }
}
