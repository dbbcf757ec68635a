/*
 * Works out the line load on a same-span purlin for one bay under a given combination, for both
 * the ULS and the characteristic (serviceability) parts. Vertical area loads come from GetLoads
 * and are scaled by load width, then weighted by the critical combination's coefficients. Snow,
 * the two accidental snows and wind are then added on top, each only when its load case id appears
 * in the combination rule. BuildStructuralModel runs the FEM calculation, and the last two methods
 * read one bay's deflection and section forces from its results.
 */
namespace Pelvilor.CalcController.Purlins
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CI.StructModel.Loading;
    using Pelvilor.CalcController.Checks;
    using Pelvilor.DataModel;
    using Pelvilor.DataModel.Purlins;
    using Pelvilor.Common.Helpers;
    using Pelvilor.DataModel.Profiles;
    using PurlinChecks;

    /// <summary>
    /// Represents the Same Span Controller class
    /// </summary>
    public partial class SameSpanController : CalculationController
    {
        /// <summary>
        /// Starts from the weighted vertical loads, then adds snow, accidental snow 1 and 2, and
        /// wind (QW1B), each as value × LoadWidth × the rule's coefficient. For example, snow 1.0
        /// with width 2.0 and coefficient 1.5 adds 3.0. The sum is floored at zero, so a net upward
        /// result such as -0.4 from wind suction returns 0.
        /// </summary>
        private double GetUlsDesignLoad(SameSpanData data, IDangerousCombinationUlsSls combi, Checks.CombinationCritical critical, int bayIndex, ProfileChars profileChars)
        {
            // A missing combination or missing ULS part yields 0 before any load is looked up.
            if (combi?.Uls == null) { return 0; }

            var result = SumUlsLoadCases(data, profileChars, combi, critical);

            // snow
            double snow = GetSnowLoadForBay(data, bayIndex);
            // FindIndex gives -1 when the snow case is not in this combination's rule, so its
            // contribution is skipped.
            int index = combi.Uls.CombiDescr.CombiRule.FindIndex(x => x.LcId == Checks.Constants.SNOW);
            if (index >= 0)
            {
                result += snow * data.LoadWidth * combi.Uls.CombiDescr.CombiRule[index].LcCoeff;
            }

            // accidental snow
            snow = GetSnowForBayAcc_1(data, bayIndex);
            index = combi.Uls.CombiDescr.CombiRule.FindIndex(x => x.LcId == Checks.Constants.SNOWACC1);
            if (index >= 0)
            {
                result += snow * data.LoadWidth * combi.Uls.CombiDescr.CombiRule[index].LcCoeff;
            }

            snow = GetSnowForBayAcc_2(data, bayIndex);
            index = combi.Uls.CombiDescr.CombiRule.FindIndex(x => x.LcId == Checks.Constants.SNOWACC2);
            if (index >= 0)
            {
                result += snow * data.LoadWidth * combi.Uls.CombiDescr.CombiRule[index].LcCoeff;
            }

            // The wind value is computed for every call but only counts when QW1B is present in
            // the rule.
            double Qwmax = CalculateWindLoadArea(data.BaysCount, data.BayLength, data.WindZonesPressure, data.NumberOfWindZonesPressure, bayIndex);

            index = combi.Uls.CombiDescr.CombiRule.FindIndex(x => x.LcId == Checks.Constants.QW1B);
            if (index >= 0) // We need wind to add it.
            {
                result += Qwmax * data.LoadWidth * combi.Uls.CombiDescr.CombiRule[index].LcCoeff;
            }

            return Math.Max(result, 0);
        }

        /// <summary>
        /// Mirrors GetUlsDesignLoad but reads the Char part, uses QWMEAN for wind and passes
        /// bayIndex to SumCharLoadCases. The result is not floored, so a negative net load is
        /// returned as is.
        /// </summary>
        private double GetCharDesignLoad(SameSpanData data, IDangerousCombinationUlsSls combi, Checks.CombinationCritical critical, int bayIndex, ProfileChars profileChars)
        {
            // it calculates sls (char - serviceability)
            if (combi?.Char == null) { return 0; }

            // Gives the coefficient-weighted dead, supplementary, imposed and self-weight loads,
            // before snow and wind are added.
            var result = SumCharLoadCases(data, profileChars, combi, critical, bayIndex);

            // snow
            double snow = GetSnowLoadForBay(data, bayIndex);
            int index = combi.Char.CombiDescr.CombiRule.FindIndex(x => x.LcId == Checks.Constants.SNOW);
            if (index >= 0)
            {
                result += snow * data.LoadWidth * combi.Char.CombiDescr.CombiRule[index].LcCoeff;
            }

            // accidental snow
            snow = GetSnowForBayAcc_1(data, bayIndex);
            index = combi.Char.CombiDescr.CombiRule.FindIndex(x => x.LcId == Checks.Constants.SNOWACC1);
            if (index >= 0)
            {
                result += snow * data.LoadWidth * combi.Char.CombiDescr.CombiRule[index].LcCoeff;
            }

            snow = GetSnowForBayAcc_2(data, bayIndex);
            index = combi.Char.CombiDescr.CombiRule.FindIndex(x => x.LcId == Checks.Constants.SNOWACC2);
            if (index >= 0)
            {
                result += snow * data.LoadWidth * combi.Char.CombiDescr.CombiRule[index].LcCoeff;
            }

            // Wind
            double Qwmax = CalculateWindLoadArea(data.BaysCount, data.BayLength, data.WindZonesPressure, data.NumberOfWindZonesPressure, bayIndex);

            index = combi.Char.CombiDescr.CombiRule.FindIndex(x => x.LcId == Checks.Constants.QWMEAN);
            if (index >= 0) // We need wind to add it.
            {
                result += Qwmax * data.LoadWidth * combi.Char.CombiDescr.CombiRule[index].LcCoeff;
            }

            return result;
        }

        /// <summary>
        /// Returns the snow value for the bay starting at coord = bayIndex × BayLength, e.g. bay 2
        /// with 6.0 length gives 12.0. With drifts and coord below the drift length,
        /// MathHelper.Interpolate gets the drift value at 0 and the base load at the drift length.
        /// Past that length the base SnowLoad applies.
        /// </summary>
        private static double GetSnowLoadForBay(SameSpanData data, int bayIndex)
        {
            double coord = bayIndex * data.BayLength;
            if (data.IsSnowDrifts)
            {
                // interpolation
                return coord < data.SnowDrifts.Length ? MathHelper.Interpolate(0.0, data.SnowDrifts.Value, data.SnowDrifts.Length, data.SnowLoad, coord) : data.SnowLoad;
            }
            else
            {
                // RoofAngle is held in radians and converted to degrees here. For example, 0.5 rad
                // is about 28.6° and keeps the load, while 1.1 rad is about 63° and gives zero
                // snow. This cutoff applies only when there are no drifts.
                if ((data.RoofAngle * 180 / Math.PI) > 60 /*CliptAngle*/)
                {
                    return 0;
                }
                else
                {
                    return data.SnowLoad;
                }
            }
        }

        /// <summary>
        /// Which flag enables this load depends on the input mode: IsSnowLoadAc for non-extended
        /// input, IsSnowLoadAcc_1 for extended input. Both modes take their magnitude from
        /// SnowLoadAc. The bay coordinate, drift interpolation and angle cutoff work as in
        /// GetSnowLoadForBay.
        /// </summary>
        public static double GetSnowForBayAcc_1(SameSpanData data, int bay)
        {
            // Computing of accidental snow load -
            // Accidental snow is magnified by load width!
            bool nonExtendedInput = !data.IsExtendedInput && data.IsSnowLoadAc;
            bool extendedInput = data.IsExtendedInput && data.IsSnowLoadAcc_1;

            if (!(nonExtendedInput || extendedInput))
            {
                return 0;
            }

            double coord = bay * data.BayLength;
            if (data.IsSnowDriftsAcc1)
            {
                // interpolation
                return coord < data.SnowDriftsAcc1.Length ? MathHelper.Interpolate(0.0, data.SnowDriftsAcc1.Value, data.SnowDriftsAcc1.Length, data.SnowLoadAc, coord) : data.SnowLoadAc;
            }
            else
            {
                if ((data.RoofAngle * 180 / Math.PI) > 60 /*CliptAngle*/)
                {
                    return 0;
                }
                else
                {
                    return data.SnowLoadAc;
                }
            }
        }

        /// <summary>
        /// Unlike the first accidental case, only the IsSnowLoadAcc_2 flag is checked, whatever the
        /// input mode. The value then follows the same drift or angle rules, using SnowDriftsAcc2
        /// and SnowLoadAcc_2.
        /// </summary>
        public static double GetSnowForBayAcc_2(SameSpanData data, int bay)
        {
            // Computing of accidental snow load -
            // Accidental snow is magnified by load width!
            if (!data.IsSnowLoadAcc_2)
            {
                return 0;
            }

            double coord = bay * data.BayLength;
            if (data.IsSnowDriftsAcc2)
            {
                // interpolation
                return coord < data.SnowDriftsAcc2.Length ? MathHelper.Interpolate(0.0, data.SnowDriftsAcc2.Value, data.SnowDriftsAcc2.Length, data.SnowLoadAcc_2, coord) : data.SnowLoadAcc_2;
            }
            else
            {
                if ((data.RoofAngle * 180 / Math.PI) > 60 /*CliptAngle*/)
                {
                    return 0;
                }
                else
                {
                    return data.SnowLoadAcc_2;
                }
            }
        }

        /// <summary>
        /// Self-weight is taken from the profile and kept as is. Every other load from GetLoads is
        /// multiplied by LoadWidth, e.g. dead load 0.5 with width 2.0 becomes 1.0. Each value is
        /// then weighted by the critical combination's coefficient for its load case type.
        /// </summary>
        private static double SumUlsLoadCases
            (SameSpanData data, ProfileChars profileChars, IDangerousCombinationUlsSls combi, CombinationCritical combinationCritical)
        {
            var result = 0.0;

            var loads = GetLoads(data);
            loads[TypeOfLoadCase.SW] = PurlinChecks.InputParamsFactory.GetSelfWeight(profileChars);

            // The keys are copied with ToList because the loop overwrites dictionary entries while
            // walking them.
            foreach (var load in loads.Keys.ToList())
            {
                if (load == TypeOfLoadCase.SW)
                {
                    continue;
                }

                loads[load] = loads[load] * data.LoadWidth;
            }

            if (combi.Uls != null)
            {
                foreach (var pair in loads) // dictionary with vertical loads (g,q, // qw not included here)
                {
                    // Load types that have no entry in the critical combination are left out of
                    // the sum rather than counted with a zero coefficient.
                    var coef = combinationCritical.LoadCase.FirstOrDefault(c => c.TypeOfLoadCase == pair.Key);
                    if (coef != null)
                    {
                        // Only load cases that participate in a critical combination
                        result += coef.Coeff * pair.Value;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same summation as SumUlsLoadCases, gated on the Char part instead of the ULS part. The
        /// bayIndex parameter is not used in the body.
        /// </summary>
        private static double SumCharLoadCases
            (SameSpanData data, ProfileChars profileChars, IDangerousCombinationUlsSls combi, CombinationCritical combinationCritical, int bayIndex)
        {
            var result = 0.0;

            var loads = GetLoads(data);
            loads[TypeOfLoadCase.SW] = PurlinChecks.InputParamsFactory.GetSelfWeight(profileChars);

            foreach (var load in loads.Keys.ToList())
            {
                if (load == TypeOfLoadCase.SW)
                {
                    continue;
                }

                loads[load] = loads[load] * data.LoadWidth;
            }

            if (combi.Char != null)
            {
                foreach (var pair in loads) // dictionary with vertical loads (g,q, // qw not included here)
                {
                    var coef = combinationCritical.LoadCase.FirstOrDefault(c => c.TypeOfLoadCase == pair.Key);
                    if (coef != null)
                    {
                        // Only load cases that participate in a critical combination
                        result += coef.Coeff * pair.Value;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a new dictionary on each call, so callers can overwrite entries without affecting
        /// one another. Dead and supplementary loads are always present, and ILh is always added.
        /// ILe, from ImposedLoad2, is added only for CountryCode.CR.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoads(SameSpanData data)
        {
            var loads = new Dictionary<TypeOfLoadCase, double>();

            loads.Add(TypeOfLoadCase.DLr, data.DeadLoad);
            loads.Add(TypeOfLoadCase.AL, data.SupplementaryLoad);
            if (data.CountryCode == CountryCode.CR)
            {
                loads.Add(TypeOfLoadCase.ILh, data.ImposedLoad);
                loads.Add(TypeOfLoadCase.ILe, data.ImposedLoad2);
            }
            else
            {
                loads.Add(TypeOfLoadCase.ILh, data.ImposedLoad);
            }

            return loads;
        }

        /// <summary>
        /// Order matters here. The builder fills the map from load case id to load type and
        /// produces the spans. The result cache is cleared, so the new calculation starts from an
        /// empty cache, before FemService.Calculate runs. InitializeResults is called only after
        /// the calculation so the results are read against the same input and spans.
        /// </summary>
        private void BuildStructuralModel(
            SameSpanData data,
            out GALVENO.Services.Common.IServiceInputParam serviceInput,
            out IPurlinResultCache model,
            out IList<ConnectionStiffness> stiffness,
            out IDictionary<int, TypeOfLoadCase> mapLcIdToTypeOfLoadCase)
        {
            // The map is created here and passed by ref so the builder can fill it for the caller.
            mapLcIdToTypeOfLoadCase = new Dictionary<int, TypeOfLoadCase>();

            (var serviceInput1, var spans, var stiffness1) = (StructuralModelBuilder as SameSpanStructuralModelBuilder).Build(data, ProjectWorkingDir, ref mapLcIdToTypeOfLoadCase);

            serviceInput = serviceInput1;
            stiffness = stiffness1;

            model = FemResultsService as IPurlinResultCache;

            model.ClearCache();

            FemService.Calculate(serviceInput, null, null, 40);

            model.InitializeResults(serviceInput, data, spans);
        }

        /// <summary>
        /// Reads the results stored for this combination, which are expected to be span results,
        /// from the bay at bayIndex.
        /// </summary>
        public static double GetCheckDeflection(IDangerousCombinationUlsSls combi, IFemResultsService femResultsService, int bayIndex)
        {
            // Local[2] is the third local deflection component of the given bay; bayIndex must be
            // within Bays.
            return (femResultsService.GetResults(combi) as SameSpanFemResultsService.SpanResults).Bays[bayIndex].Deflection.Values[2];
        }

        /// <summary>
        /// Converts each section of the bay's force results into a SectionForces tagged with
        /// bayIndex as its span index. The forces keep the section order of the FEM results.
        /// </summary>
        protected IList<SectionForces> GetCheckForcesSameSpan(IDangerousCombinationUlsSls combi, IFemResultsService femResultsService, double Ned, int bayIndex)
        {
            return (femResultsService.GetResults(combi) as SameSpanFemResultsService.SpanResults).Bays[bayIndex].Forces.Select(section => new SectionForcesBuilder { SpanIndex = bayIndex }.BuildSectionForces(section)).ToArray();
        }
    }
}
