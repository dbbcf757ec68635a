using ConModeler.ConnectionPlugIn;
using GALVENO.Services.Setup.Steel.American;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.OpenModel;
using SyneLin.WsLib;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class CodeSetupItemAISCTests
    {
        // The ids of CodeSetupItemAISC's data (CodeSetupIdAlfa, CodeSetupIdAISC).
        private const int FrictionCoeff = 114, ConeBreakoutType = 119, DistanceDiameterBetweenAISC = 111, LimitDeformationCheck = 106, FilletWeldsLRFD = 1008;

        [Fact]
        public void AiscSetup_CarriesItsFactorsToTheAnalysisSetupAndBack()
        {
            var item = new CodeSetupItemAISC(null);
            var def = new LibItemDefine();
            item.CreateMyDefine(def);
            LibItemData data = def.InitData;
            data.WriteDouble(FilletWeldsLRFD, 0.8);
            data.WriteDouble(FrictionCoeff, 0.33);
            data.WriteBool(LimitDeformationCheck, true);

            var steel = new SteelSetupAISC();
            var setup = new ConnectionAnalysisSetup(steel);
            item.ToSM(setup, data);
            Assert.Equal(0.8, steel.FilletWelds_Phi);
            Assert.Equal(2.0, steel.FilletWelds_Omega);
            Assert.Equal(1.67, steel.MaterialFy_Omega);
            Assert.Equal(0.33, setup.FrictionCoefficient);
            Assert.Equal(2.66, setup.DistanceDiameterBetween);
            Assert.True(setup.LimitDeformationCheck);

            setup.GammaM2 = 1.3;
            var fresh = new LibItemDefine();
            item.CreateMyDefine(fresh);
            LibItemData back = fresh.InitData;
            item.FromSM(back, setup, "ws");
            Assert.Equal(0.8, back.ReadDouble(FilletWeldsLRFD));
            Assert.Equal(1.3, back.ReadDouble(6)); // GammaM2
            Assert.Equal(0.33, item.FrictionCoeff(back));
        }

        [Fact]
        public void Copies_MoveOnlyTheValuesTheDataHolds_AndReadersFallBack()
        {
            var item = new CodeSetupItemAISC(null);
            var empty = new LibItemData { Data = new System.Collections.Generic.Dictionary<int, DataRec>() };
            var open = new ConnectionSetup { SteelSetup = new SteelSetupAISC { BoltBearing_Phi = 0.7 }, FrictionCoefficient = 0.45 };
            item.ToIOM(empty, open);
            Assert.Equal(0.45, open.FrictionCoefficient);
            Assert.Equal(0.7, ((SteelSetupAISC)open.SteelSetup).BoltBearing_Phi);

            Assert.Equal(0.25, item.FrictionCoeff(empty));
            Assert.Equal(2.2, item.DistanceDiameterBetween(empty));
            Assert.Equal("NoCheck", item.ApplyConeBreakoutCheck(empty));
        }

        [Fact]
        public void ConeBreakoutCheck_StoredAsYesOrNo_IsReadAsItsKind()
        {
            var item = new CodeSetupItemAISC(null);
            var data = new LibItemData { Data = new System.Collections.Generic.Dictionary<int, DataRec>() };
            // Stored as a yes or no by an older version.
            data.Data[ConeBreakoutType] = new DataWrapper<BoolParam>(ConeBreakoutType, new BoolParam { Value = true }).Data;
            var setup = new ConnectionAnalysisSetup(new SteelSetupAISC());
            item.ToSM(setup, data);
            Assert.Equal(ConeBreakoutCheckType.Biggest, setup.ConeBreakoutCheckType);
            Assert.Equal(ConeBreakoutCheckType.Biggest.ToString(), item.ApplyConeBreakoutCheck(data));
        }
    }
}
