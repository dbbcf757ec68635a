using System;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.LibCommand;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class LibCmdToolsTests
    {
        private static ConnectionModel Model(params int[] operationIds)
        {
            var model = new ConnectionModel();
            foreach (int id in operationIds)
            {
                model.Beams[id] = new ConnectedBeam(model) { OperationId = id, Name = "M" + id };
            }

            return model;
        }

        [Fact]
        public void SetFilterForBeam_ListsMembersOfEarlierOperations_AndFixesTheSelection()
        {
            // Members 1 and 2, and one added by operation 5 (flag bits 0x10000000).
            var model = Model(1, 2, 0x10000005);
            var context = new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model);
            var data = new LibItemData { Data = new Dictionary<int, DataRec> { [7] = new DataWrapper<SelectOpCmdProp>(7, new SelectOpCmdProp()).Data } };
            var ret = new ValidateResult();

            var filter = LibCmdTools.SetFilterForBeam(data, context, 3, ret, new SelectOpCmdProp { ActualId = 99 }, 7);

            Assert.Equal(new[] { 1, 2 }, filter.List.ConvertAll(r => r.Id));
            Assert.Same(filter, ret.Filtering[7]);
            Assert.Equal(1, data.ReadObject<SelectOpCmdProp>(7).ActualId);

            // A later operation may use the added member.
            filter = LibCmdTools.SetFilterForBeam(data, context, 6, ret, new SelectOpCmdProp { ActualId = 0x10000005 }, 7);
            Assert.Equal(3, filter.List.Count);
            Assert.Equal(0x10000005, data.ReadObject<SelectOpCmdProp>(7).ActualId);
        }

        [Fact]
        public void CompositeId_OfAMembersPlate_DecodesToItsMemberAndIndex()
        {
            int id = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(0x10010003, 2);

            LibCmdTools.ExtractBeamAndPlateOfBeamID(id, out int beam, out int plate);

            Assert.Equal(0x10010003, beam);
            Assert.Equal(2, plate);
        }

        [Fact]
        public void WeldMaterialName_IsTheProjectMaterial_OrTheCodesDefault()
        {
            Assert.Equal("#12", LibCmdTools.GetWeldMaterialName(new WeldDataCmdProp { Material = new MaterialMprlData { Id = 12 } }, CodeType.EN));
            Assert.Equal("S 235", LibCmdTools.GetWeldMaterialName(new WeldDataCmdProp(), CodeType.EN));
            Assert.Throws<NotSupportedException>(() => CodeDependentData.GetDefaultWeldMaterial(CodeType.AISC));
        }
    }
}
