using System;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.WsLibCssService;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class GetProjectInfoHandlerTests
    {
        [Fact]
        public void TheSummaryNamesTheCodeWithItsEditionAndTheAnalysis_AndTheEquilibriumOnlyForStiffness()
        {
            var data = new ConnItemPersitence(null, new ConnectionDataContract());
            data.DataWs.HeaderData.DesignCode = CodeType.AISC;
            data.DataWs.HeaderData.DesignSubcode = AmericanSubcode.AISC_16;
            data.DataWs.HeaderData.AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.eStiffness;
            data.DataWs.HeaderData.CheckEquilibrium = true;

            var rows = new GetProjectInfoHandler().GetResponse(data);

            Assert.Equal(new[] { Tuple.Create("DesignCode", "AISC 360-16 ASD"), Tuple.Create("Analysis", "AnalysisType_Stiffness"), Tuple.Create("LoadEffects", "EquilibriumYes") }, rows);

            data.DataWs.HeaderData.DesignCode = CodeType.CSA;
            data.DataWs.HeaderData.AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.eFatigue;
            rows = new GetProjectInfoHandler().GetResponse(data);

            Assert.Equal(new[] { "CSA - S16", "Fatigue" }, rows.Select(r => r.Item2));
        }
    }
}
