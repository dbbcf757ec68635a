using CI.ApplicationSettings.PreDesign;
using CI.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class GeneralWeldLibCmdTests
    {
        /// <summary>The pre-design settings the host hands in: rounding to 1 mm steps.</summary>
        internal sealed class RoundingSettings : IPDSettings
        {
            public double GetStepSize_in() => 0.0015875;
            public double GetMinSize_in() => 0.003175;
            public double GetStepSize_mm() => 0.001;
            public double GetMinSize_mm() => 0.003;
            public PreferredRounding GetPreferedRounding() => PreferredRounding.Rounding;
            public double GetGussetIws() => 1.0;
        }

        /// <summary>A member (operation 1) with a web and a flange, and a plate of its own (operation 3).</summary>
        internal static (ConnectionModel Model, ConnectedBeam Beam, Plate Plate) Connection()
        {
            var model = new ConnectionModel();
            var beam = new ConnectedBeam(model) { OperationId = 1, UniqueId = 1, Name = "M1", CrossSection = new CI.StructModel.Libraries.CrossSection.CrossSection() };
            beam.Plates[1] = new Plate { Id = 5, UniqueId = 5, Name = "web", PartType = ConnectionPartType.Web, Material = new MatSteel { Name = "S 355", fu = 490e6 } };
            beam.Plates[2] = new Plate { Id = 6, UniqueId = 6, Name = "flange", PartType = ConnectionPartType.Flange };
            model.Beams[1] = beam;
            var plate = new Plate { Id = 9, UniqueId = 9, OperationId = 3, Name = "P1", Material = new MatSteel { Name = "S 275", fu = 430e6 } };
            model.Plates[9] = plate;
            return (model, beam, plate);
        }

        [Fact]
        public void WeldCommand_WeldsThePlatesEdgeToTheMembersWeb()
        {
            var (model, _, _) = Connection();
            var context = new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model);
            var cmd = new GeneralWeldLibCmd(context);
            var def = new LibItemDefine();
            cmd.CreateMyDefine(def);
            LibItemData libData = def.InitData;

            cmd.InitializeOperation(libData, new GeneralWeldData(), context, new RoundingSettings());
            var data = new GeneralWeldData();
            cmd.ToCM(data, libData, context);

            // The plate's edges on the member's web, a fillet weld of 4 mm of the weaker steel.
            Assert.Equal("PartByOperationId(3)", data.WeldedPlateEdgePath);
            Assert.Equal("BeamByOperationId(1)", data.WeldedMemberSurfacePath);
            Assert.Equal("BeamByOperationId(1).GetPlate(5)", data.WeldedPlateSurfacePath);
            Assert.Equal(WeldTypeCode.Fillet, data.Weld.WeldType);
            Assert.Equal(0.004, data.Weld.Size);
            Assert.Equal("S 275", data.Weld.WeldMaterialName);
            Assert.Equal(new[] { 1 }, data.WeldedEdgeIndexes);
        }

        [Fact]
        public void ContactAndBevel_AreCarriedAsTheModelKeepsThem()
        {
            var (model, _, _) = Connection();
            var context = new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model);
            var cmd = new GeneralWeldLibCmd(context);
            var def = new LibItemDefine();
            cmd.CreateMyDefine(def);
            LibItemData libData = def.InitData;

            // A contact is kept as a fillet with the contact choice, and goes back as a weld of type Contact.
            cmd.FromCM(libData, new GeneralWeldData { WeldedMemberEdgePath = "BeamByOperationId(1)", WeldedMemberSurfacePath = "BeamByOperationId(1)", Weld = new WeldData { WeldType = WeldTypeCode.Contact } }, context);
            Assert.Equal(WeldOrContact.Contact, libData.ReadEnum<WeldOrContact>((int)GeneralWeldLibCmd.myID.WeldOrContact));
            var contact = new GeneralWeldData();
            cmd.ToCM(contact, libData, context);
            Assert.Equal(WeldTypeCode.Contact, contact.Weld.WeldType);

            // An edge weld that is no fillet becomes a bevel of no size, which goes without offsets.
            libData.WriteEnum((int)GeneralWeldLibCmd.myID.WeldOrContact, WeldOrContact.Weld);
            libData.WriteEnum((int)GeneralWeldLibCmd.myID.WeldPlacement, GeneralWeldPlacement.Edge);
            libData.WriteObject((int)WeldSubLibCmd.weldID.WeldID, new WeldDataCmdProp { WeldType = WeldTypeCode.DoubleFillet, Size = 0.005 });
            var ret = new ValidateResult();
            Assert.True(cmd.MyValidate(false, libData, context, ret));
            var bevel = libData.ReadObject<WeldDataCmdProp>((int)WeldSubLibCmd.weldID.WeldID);
            Assert.Equal(WeldTypeCode.Bevel, bevel.WeldType);
            Assert.Equal(0.0, bevel.Size);
            Assert.True(ret.UnVisibility[(int)WeldSubLibCmd.weldID.Gap]);
        }

        [Fact]
        public void DataBeforeVersion17_GetsItsSelectionsFromTheLegacyFields()
        {
            var (model, _, _) = Connection();
            var def = new LibItemDefine();
            new GeneralWeldLibCmd(new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model)).CreateMyDefine(def);
            LibItemData libData = def.InitData;
            libData.WriteEnum((int)GeneralWeldLibCmd.myID.EdgeItemType, RequiredPartType.PlateOfBeam);
            libData.WriteObject((int)GeneralWeldLibCmd.myID.EdgeBeam, new SelectOpCmdProp { ActualId = 1 });
            libData.WriteObject((int)GeneralWeldLibCmd.myID.EdgeBeamPlate, new SelectOpCmdProp { ActualId = 1 });
            libData.WriteEnum((int)GeneralWeldLibCmd.myID.SurfaceItemType, RequiredPartType.Beam);
            libData.WriteObject((int)GeneralWeldLibCmd.myID.SurfaceBeam, new SelectOpCmdProp { ActualId = 2 });
            libData.WriteObject((int)GeneralWeldLibCmd.myID.SurfaceBeamPlate, new SelectOpCmdProp { ActualId = 0 });

            GeneralWeldLibCmd.UpdateToV17(libData);

            // The edge's plate of a member becomes the member's composite id; the surface's whole member keeps its bare id.
            var edge = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)GeneralWeldLibCmd.myID.EdgeEntity);
            Assert.Equal(RequiredPartType.Beam, edge.PartType);
            Assert.Equal(LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(1, 1), edge.ActualId);
            var surface = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)GeneralWeldLibCmd.myID.SurfaceEntity);
            Assert.Equal(RequiredPartType.Beam, surface.PartType);
            Assert.Equal(2, surface.ActualId);
        }
    }
}
