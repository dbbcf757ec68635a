using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class DissipativeItemAmericanLibCmdTests
    {
        private static (DissipativeItemAmericanLibCmd, LibItemData, SelfConnectionEditorContextProvider) Define()
        {
            var model = new ConnectionModel();
            model.Beams[1] = new ConnectedBeam(model) { OperationId = 1, Name = "M1" };
            var context = new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model);
            var cmd = new DissipativeItemAmericanLibCmd(context);
            var def = new LibItemDefine();
            cmd.CreateMyDefine(def);
            return (cmd, def.InitData, context);
        }

        [Fact]
        public void DissipativeItem_CarriesItsMemberAndStrainHardeningToTheCommandData()
        {
            var (cmd, libData, context) = Define();
            Assert.True(libData.ReadBool((int)DissipativeItemLibCmd.myID.ApplyStrainHardening));

            var source = new DissipativeItemCommandData
            {
                DissipativeItemPath = "BeamByOperationId(1)",
                Setting = new DissipativeZoneSetting { ApplyStrainHardening = false, StrainHardeningFactor = 1.1 },
            };
            cmd.FromCM(libData, source, context);
            var selected = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)DissipativeItemLibCmd.myID.SelectedItem);
            Assert.Equal(RequiredPartType.Beam, selected.PartType);
            Assert.Equal(1, selected.ActualId);

            var target = new DissipativeItemCommandData();
            cmd.ToCM(target, libData, context);
            Assert.Equal(LibCmdTools.GetBeamPath(1, context), target.DissipativeItemPath);
            var setting = Assert.IsType<DissipativeZoneSetting>(target.Setting);
            Assert.False(setting.ApplyStrainHardening);
            Assert.Equal(1.1, setting.StrainHardeningFactor);
        }

        [Fact]
        public void UserStrainHardeningFactor_IsCheckedOnlyWithoutTheCodesHardening()
        {
            var (cmd, libData, context) = Define();
            libData.WriteDouble((int)DissipativeItemLibCmd.myID.Cpr, 0.9);

            // The code's hardening applies: the user's factor is hidden and not checked.
            var ret = new ValidateResult();
            Assert.True(cmd.MyValidate(false, libData, context, ret));
            Assert.True(ret.UnVisibility[(int)DissipativeItemLibCmd.myID.Cpr]);

            // The user's factor applies: one below 1 is refused.
            libData.WriteBool((int)DissipativeItemLibCmd.myID.ApplyStrainHardening, false);
            ret = new ValidateResult();
            Assert.False(cmd.MyValidate(false, libData, context, ret));
            Assert.Contains("Cpr", ret.Message);
            libData.WriteDouble((int)DissipativeItemLibCmd.myID.Cpr, 1.2);
            Assert.True(cmd.MyValidate(false, libData, context, new ValidateResult()));
        }
    }
}
