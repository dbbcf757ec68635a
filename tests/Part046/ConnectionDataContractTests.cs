using System.Collections.Generic;
using CI.StructModel.CodeEditions;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Xunit;

namespace ZalveVan.Tests.Part046
{
    public class ConnectionDataContractTests
    {
        private static ConnectionDataContract Source()
        {
            var data = new ConnectionDataContract();
            data.HeaderData.Name = "Knee";
            data.HeaderData.DesignCode = CodeType.AISC_2005;
            data.HeaderData.CreateCodeDependentDataDefault();
            data.HeaderData.SetCodeEditionDataIfValid(new CodeEditionData { SteelEdition = SteelCodeEdition.AmericanLrfd16 }, CodeType.AISC);
            var item = new LibItemData { ShortName = "B1", Data = new Dictionary<int, DataRec> { [1] = new DataRec { Id = 1, Type = "Double", Data = new byte[] { 1, 2 } } } };
            data.Beams.Add(1, new BeamData { Id = 1, Name = "B1", IsBearing = true, Data = item });
            data.Forces.Add(7, new InternalForcesData { Id = 7, BeamId = 1, N = -120e3, My = 35e3 });
            data.Loads.Add(3, new LoadEffectData { Id = 3, Name = "LE1", InternalForces = { 7 } });
            data.ClippingBox.Add(1, ClippingBoxData.Default);
            return data;
        }

        [Fact]
        public void Clone_IsEqualToItsSourceAndSharesNothingThatEditsReach()
        {
            var source = Source();
            var clone = source.Clone();

            Assert.Equal(source.HeaderData.ConnectionID, clone.HeaderData.ConnectionID);
            Assert.Equal(source.HeaderData.CodeDependentData, clone.HeaderData.CodeDependentData);
            Assert.Equal(SteelCodeEdition.AmericanLrfd16, clone.HeaderData.CodeEditionData.SteelEdition);
            Assert.True(clone.Beams[1].Data.Equals(source.Beams[1].Data));
            Assert.Equal(-120e3, clone.Forces[7].N);
            Assert.Equal(new[] { 7 }, clone.Loads[3].InternalForces);
            Assert.Equal(0.01, clone.ClippingBox[1].Back);

            clone.Beams[1].Data.Data[1].Data[0] = 9;
            clone.Forces[7].N = 0;
            clone.Loads[3].InternalForces.Add(8);
            ((ConnectionHeaderDataAISC)clone.HeaderData.CodeDependentData).IsPrequalifiedCheck = false;
            clone.HeaderData.CodeEditionData.SteelEdition = SteelCodeEdition.AmericanAsd16;
            clone.Beams.Remove(1);

            Assert.Equal(1, source.Beams[1].Data.Data[1].Data[0]);
            Assert.Equal(-120e3, source.Forces[7].N);
            Assert.Equal(new[] { 7 }, source.Loads[3].InternalForces);
            Assert.True(source.HeaderData.GetAISCData().IsPrequalifiedCheck);
            Assert.Equal(SteelCodeEdition.AmericanLrfd16, source.HeaderData.CodeEditionData.SteelEdition);
        }

        [Fact]
        public void DataRecorderUpdate_AddsOverwritesAndDeletesInOrder()
        {
            var data = new ConnectionDataContract();
            var first = new InternalForcesData { Id = 1, N = 1 };
            var second = new InternalForcesData { Id = 1, N = 2 };
            data.DataRecorderUpdate(new List<WsDataRecord>
            {
                new WsDataRecord { Action = WsDataRecordAction.eAdd, Type = nameof(TypeIdent.cnIForces), Id = 1, Value = first },
                new WsDataRecord { Action = WsDataRecordAction.eAdd, Type = nameof(TypeIdent.cnIForces), Id = 1, Value = second },
                new WsDataRecord { Action = WsDataRecordAction.eEdit, Type = nameof(TypeIdent.cnBeam), Id = 4, Value = new BeamData { Id = 4 } },
                new WsDataRecord { Action = WsDataRecordAction.eDelete, Type = nameof(TypeIdent.cnLoads), Id = 9 },
                new WsDataRecord { Action = WsDataRecordAction.eEdit, Type = nameof(TypeIdent.cnHeader), Id = 1, Value = new ConnectionHeaderData { Name = "lost" } },
            });

            Assert.Same(second, data.Forces[1]);
            Assert.Equal(4, data.Beams[4].Id);
            Assert.NotEqual("lost", data.HeaderData.Name);
            Assert.Throws<System.ArgumentException>(() => data.DataRecorderUpdate(new List<WsDataRecord> { new WsDataRecord { Type = "NoSuchCollection" } }));
        }
    }
}
