using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Check service of the variable-span module: for each dangerous combination of the FEM results
    /// and each bay that has a bay after it, the cross-section checks of the five sections that
    /// VariableSpanController.BuildSectionForces reads (lap ends and field of the bay, and the far
    /// support), each section's ratio being its largest check; under a characteristic (SLS critical)
    /// combination also the bay's largest deflection (mm, as the FEM gives its sign) and its ratio to
    /// the limit L / DeflectionLimit (the screen's rows and the report read both).
    /// </summary>
    public class VariableSpanCheckService : ICheckService
    {
        public ICheckResults DoCheck(object model, IFemResultsService results, string projectWorkingDir, CancellationToken ct, IProgress<ProgressChangedEventArgs> progress)
        {
            var data = (VariableSpanData)model;
            var service = (VariableSpanFemResultsService)results;
            var profiles = ProfilesZ.GetInstance(data.CountryCode);
            var calculator = new ProfileCheckCalculator3(profiles.Fy, profiles.E);
            var bays = data.GetActualBays();
            var combinations = new List<ICheckResultsCombi>();
            foreach (var combination in service.GetDangerousCombinations())
            {
                var baysResults = new List<ICheckResultsBay>();
                var deformed = combination.Uls is DangerousCombination { CombinationType: CombinationType.SLS } ? ((VariableSpanFemResultsService.ResultsContainer)service.GetResults(combination)).Bays : null;
                for (int i = 0; i + 1 < bays.Count; i++)
                {
                    ct.ThrowIfCancellationRequested();
                    var forces = VariableSpanController.BuildSectionForces(combination, service, data, i).forcesList;
                    var checks = calculator.CalculateSectionChecks(forces, profiles[bays[i].Profile], VariableSpanController.GetDefaultSettings(data));
                    CheckResultsSection Section(int s) => new CheckResultsSection
                    {
                        InternalForces = new[] { (float)forces[s].M, (float)forces[s].V },
                        RatioUls = new[] { checks[s].Weight, checks[s].Offset, checks[s].Scale, checks[s].Bias, checks[s].Tolerance, checks[s].Limit }.Max(),
                    };
                    float deflection = deformed?[i].DangerousSectionDeform[2] * 1000 ?? 0;
                    baysResults.Add(new CheckResultsBay
                    {
                        LeftLap = Section(0), Span = Section(1), RightLap = Section(2), Support = Section(3),
                        Deflection = deflection, RatioSls = Math.Abs(deflection) / 1000 / (bays[i].Length / data.DeflectionLimit),
                    });
                }
                combinations.Add(new CheckResultsCombi { Combination = combination, BaysResults = baysResults, IsDownload = combination.Uls?.LoadSituation != LoadSituationType.WUPL });
            }
            return new CheckResults { CombiResults = combinations, FemResults = service.GetFemResults() as IFemResults };
        }
    }
}
