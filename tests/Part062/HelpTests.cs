using System.IO;
using Pelvilor.Common;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    public class HelpTests
    {
        [Fact]
        public void EveryTopicTheProgramOpensHasItsPageInTheHelpFolder()
        {
            string[] topics =
            {
                null, HelpFile.Index, HelpFile.ResultsTable, HelpTopics.NewsInCurrentVersion, HelpTopics.EavesBeamTopic,
                HelpTopics.VariableSpanTopic, Pelvilor.ClimaLoads.ViewModels.Wind.Strings.HelpWindMain, nameof(VariableSpanData),
                "Kombinace.html", "podlahove-nosniky.html", "LP_Purlins_Systems_MC.htm", "LP_Purlins_System_Z500.htm",
                "LP_Purlins_Systems_Z300.htm", "LP_Purlins_Systems_General.htm", "v3_02085.htm", "purlins_application",
                "SameSpan.DoubleBendingInfo.htm", "pazdiky.html", "prvek.html", "stena.html", "fasada.html",
                "vymeny_strecha.html", "vymeny_stena.html", "vymeny_podlaha.html",
            };

            foreach (string topic in topics)
            {
                string page = Help.PagePath(topic);
                Assert.True(File.Exists(page), page);
                Assert.Contains("<title>", File.ReadAllText(page));
            }
        }
    }
}
