using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using GALVENO.Services.Common;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Members of SameSpanController that its pieces call and none of them holds.
    /// </summary>
    public partial class SameSpanController
    {
        /// <summary>
        /// The folder of the same-span test workbook that the XLS export writes into; null when the
        /// program has registered no settings.
        /// </summary>
        private string XlsOutputDirectory => ServiceLocator.IsLocationProviderSet ? Path.GetDirectoryName(ServiceLocator.Current.GetInstance<IApplicationSettings>().SameSpanExcelTestFile) : null;

        /// <summary>
        /// The folder that the purlin analysis writes its model files into, under the project's
        /// working directory.
        /// </summary>
        private string PurlinsTemplatePath => Path.Combine(ProjectWorkingDir, "Purlins");

        /// <summary>
        /// The self-weight case of the model's reactions gets the reactions of every profile of the
        /// catalogue, as the standard path builds them.
        /// </summary>
        private static void PrepareLoadCases(LoadCasesModelReaction3D reactions, SameSpanData data, IServiceInputParam serviceInput, IDictionary<int, TypeOfLoadCase> loadCaseMap, IProfiles profiles)
        {
            var selfWeight = reactions.ReactionsLoadCase?.FirstOrDefault(r => r.TypeOfLoadCase == TypeOfLoadCase.SW);
            selfWeight?.NodeSWReaction3D.AddRange(BuildReactionsLoadCases(data, null, profiles.Values.ToList())[0].NodeSWReaction3D);
        }

        /// <summary>
        /// The wind pressure and uplift of the bay from the wind zones, uplift entered negated.
        /// </summary>
        private static IDictionary<TypeOfLoadCase, double> GetGlobalReactionsPerWindTrapezoid(SameSpanData data, int bayIndex)
        {
            return new Dictionary<TypeOfLoadCase, double>
            {
                [TypeOfLoadCase.WPr] = CalculateWindLoadArea(data.BaysCount, data.BayLength, data.WindZonesPressure, data.NumberOfWindZonesPressure, bayIndex),
                [TypeOfLoadCase.WUr] = -CalculateWindLoadArea(data.BaysCount, data.BayLength, data.WindZonesUplift, data.NumberOfWindZonesUplift, bayIndex),
            };
        }
    }
}
