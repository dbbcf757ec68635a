using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class TemperatureLibCmdTests
    {
        [Fact]
        public void TemperatureCommand_CarriesItsTemperatureAndPlatesThroughTheLibraryItem()
        {
            var model = new ConnectionModel();
            var beam = new ConnectedBeam(model) { OperationId = 1, Name = "M1" };
            beam.Plates[1] = new Plate { Id = 5, Name = "web" };
            beam.Plates[2] = new Plate { Id = 6, Name = "flange" };
            model.Beams[1] = beam;
            var context = new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model);
            var cmd = new TemperatureLibCmd(context);
            var def = new LibItemDefine();
            cmd.CreateMyDefine(def);
            LibItemData libData = def.InitData;
            Assert.Equal(273.15, libData.ReadDouble((int)TemperatureLibCmd.myID.Temperature));

            // The member's second plate, by the path form the templates use.
            cmd.FromCM(libData, new TemperatureCmdData { Temperature = 773.15, TemperaturePartPaths = "BeamByOperationId(1).GetPlate(6)" }, context);

            var selected = Assert.Single(libData.ReadObject<SelectPlatesProp>((int)TemperatureLibCmd.myID.SelectedPlates));
            Assert.Equal(RequiredPartType.PlateOfBeam, selected.PartType);
            Assert.Equal(LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(1, 1), selected.ActualId);

            var cmdData = new TemperatureCmdData();
            cmd.ToCM(cmdData, libData, context);
            Assert.Equal(773.15, cmdData.Temperature);
            Assert.Equal(LibCmdTools.GetPlateOfBeamPath(1, 6, context), cmdData.TemperaturePartPaths);
        }
    }
}
