using CI.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class LateralTorsionalRestraintLibCmdTests
    {
        [Fact]
        public void Restraint_GoesThroughTheLibraryItemToTheCommandData()
        {
            var model = new ConnectionModel();
            var beam = new ConnectedBeam(model) { OperationId = 1, Name = "M1", CrossSection = new CI.StructModel.Libraries.CrossSection.CrossSection() };
            beam.Plates[1] = new Plate { Id = 5, Name = "web", PartType = ConnectionPartType.Web };
            beam.Plates[2] = new Plate { Id = 6, Name = "flange", PartType = ConnectionPartType.Flange };
            model.Beams[1] = beam;
            var context = new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model);
            var cmd = new LateralTorsionalRestraintLibCmd(context);
            var def = new LibItemDefine();
            cmd.CreateMyDefine(def);
            LibItemData libData = def.InitData;
            Assert.Equal(0.6, libData.ReadDouble((int)LateralTorsionalRestraintLibCmd.myID.RestraintLength));

            var source = new LateralTorsionalRestraintData
            {
                SupportedPlate = "BeamByOperationId(1).GetIndexPlate(1)",
                FullPlateLength = false,
                RestraintXposition = 0.2,
                RestraintLength = 0.4,
                RestraintType = RestraintType.DiscreteRestraint,
                DiscreteSpacing = 0.1,
                TorsionalRestraintType = SupportTypeInDirrection.Flexible,
                TorsionalRestraintStiffness = 1000,
                LateralRestraintType = SupportTypeInDirrection.Rigid,
            };
            cmd.FromCM(libData, source, context);
            var ret = new ValidateResult();
            Assert.True(cmd.MyValidate(false, libData, context, ret));
            // Flexible torsion shows its stiffness; rigid lateral support hides it.
            Assert.False(ret.UnVisibility[(int)LateralTorsionalRestraintLibCmd.myID.TorsionalRestraintStiffness]);
            Assert.True(ret.UnVisibility[(int)LateralTorsionalRestraintLibCmd.myID.LateralRestraintStiffness]);

            var target = new LateralTorsionalRestraintData();
            cmd.ToCM(target, libData, context);

            Assert.Equal(LibCmdTools.GetPlateOfBeamByInxPath(1, 1, context), target.SupportedPlate);
            Assert.Equal(0.4, target.RestraintLength);
            Assert.Equal(RestraintType.DiscreteRestraint, target.RestraintType);
            Assert.Equal(0.1, target.DiscreteSpacing);
            Assert.Equal(SupportTypeInDirrection.Flexible, target.TorsionalRestraintType);
            Assert.Equal(1000, target.TorsionalRestraintStiffness);
            Assert.Equal(SupportTypeInDirrection.Rigid, target.LateralRestraintType);
        }
    }
}
