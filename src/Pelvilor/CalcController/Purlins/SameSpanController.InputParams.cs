/*
 * Builds the load dictionaries and InputParams used by the same-span purlin calculations, and runs
 * the fire-resistance pass. Loads are keyed by load case type and come in three forms: as entered,
 * as components normal to the roof (Z, scaled by the cosine of the roof angle), or as components
 * along the roof (Y, scaled by the sine). Each builder wraps one of these dictionaries with the
 * load width, deflection limits and axial force. The fire pass calls CalculateSameSpanPurlins
 * twice. The first run uses the ordinary calculator and yields per-profile results, from which
 * fire reduction factors are derived. The second run uses the fire calculator fed with those
 * factors, and the two runs are merged per profile according to the chosen fire method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.Common.FireResistance;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Profiles;
using PurlinChecks;

namespace Pelvilor.CalcController.Purlins
{
    public partial class SameSpanController : CalculationController
    {
        /// <summary>
        /// Fills FireResistance on each entry of profileResults in place; nothing is returned. The
        /// order matters: the standard run must come first, because its per-profile results feed
        /// the fire factors, and those factors must be in place before the fire run.
        /// </summary>
        private void CalculateFireResistance(SameSpanData data, ProfilesZ profiles, ProfileCheckCalculator3 calculator, IList<ProfileResult> profileResults,
                                IList<CombinationCritical> criticalCombinations)
        {
            // Builds three InputParams from the same critical combinations and load width, because
            // the lambda ignores i. Three also matches the three factor slots filled into
            // ParticleState below.
            var loadWidths = Enumerable.Range(0, 3).Select(i => new InputParams(criticalCombinations, data.LoadWidth)).ToArray();

            // Built from the steel temperature calculator and the profile set's Fy and E. It
            // serves both as the source of the fire factors and as the calculator for the second
            // run.
            ProfileFireCalculation checksController = new ProfileFireCalculation(new SteelTemperatureCalculator(),
                profiles.Fy, profiles.E);
            // First run with the ordinary calculator and no state object, for bearing resistance
            // and heel uplift only. Item1[i].Item1 is read below as the result for profile i.
            var analysisResultsStandard = CalculateSameSpanPurlins(calculator,
                null, data, profiles, loadWidths,
                new List<LoadSituationType>() { LoadSituationType.DesignBearingResistance,
                    LoadSituationType.DesignHeelUplift }, criticalCombinations);
            // Index i links profileResults, data.ExtendedData and the run results, so each of them
            // must hold at least profileResults.Count entries.
            var fireResistances = new FireResistance[profileResults.Count];
            for (var i = 0; i < profileResults.Count; i++)
            {
                // Only this profile's standard result is passed, in a one-element array, so only
                // element 0 of the returned list is used.
                var ky_θ = checksController.CalculateAllResistances(profiles[data.ExtendedData[i].Profile], new[] { analysisResultsStandard.Item1[i].Item1 },
                    data.FireResistanceData, false, false);
                fireResistances[i] = ky_θ[0];
            }

            // Copies ky_θ and kE_θ from the first three profiles into fixed slots 0 to 2. Fewer
            // than three profile results makes these indexes throw.
            ParticleState resultsInfo = new ParticleState();
            resultsInfo.ky_θ[0] = fireResistances[0].ky_θ;
            resultsInfo.kE_θ[0] = fireResistances[0].kE_θ;
            resultsInfo.ky_θ[1] = fireResistances[1].ky_θ;
            resultsInfo.kE_θ[1] = fireResistances[1].kE_θ;
            resultsInfo.ky_θ[2] = fireResistances[2].ky_θ;
            resultsInfo.kE_θ[2] = fireResistances[2].kE_θ;
            // Second run, with the fire calculation in place of the ordinary calculator and the
            // factor state passed in. The load situations and inputs are the same as in the first
            // run.
            var analysisResultsRaw = CalculateSameSpanPurlins(checksController,
                resultsInfo, data, profiles, loadWidths,
                new List<LoadSituationType>() { LoadSituationType.DesignBearingResistance,
                    LoadSituationType.DesignHeelUplift }, criticalCombinations);
            for (int i = 0; i < fireResistances.Count(); i++)
            {
                // Stores the FireResistance object first, so the ProfileResult assignments below
                // land on the object now held by the profile result.
                profileResults[i].FireResistance = fireResistances[i];
                // With the critical-temperature method, the profile result comes from the normal run, and
                // only the C4 terms are taken from the fire run. Any other method uses the fire
                // run result as a whole.
                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    profileResults[i].FireResistance.ProfileResult = analysisResultsStandard.Item1[i].Item1;
                    // For a sandwich panel, both C4 terms come from the fire run. Otherwise C4D is
                    // forced to zero and only C4U is taken from the fire run.
                    if (data.PurlinStability.IsSandwichPanel())
                    {
                        profileResults[i].FireResistance.ProfileResult.C4D = analysisResultsRaw.Item1[i].Item1.C4D;
                        profileResults[i].FireResistance.ProfileResult.C4U = analysisResultsRaw.Item1[i].Item1.C4U;
                    }
                    else
                    {
                        profileResults[i].FireResistance.ProfileResult.C4D = 0;
                        profileResults[i].FireResistance.ProfileResult.C4U = analysisResultsRaw.Item1[i].Item1.C4U;
                    }
                }
                else
                {
                    profileResults[i].FireResistance.ProfileResult = analysisResultsRaw.Item1[i].Item1;
                }
            }
        }

        /// <summary>
        /// Concatenates the ULS, SLS and accidental combinations, in that order, and reduces them
        /// to the critical ones for a roof structure under the project's country code.
        /// </summary>
        public static IList<CombinationCritical> GetCriticalCombinations(SameSpanData data)
        {
            List<Combination> combinations = new List<Combination>();
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsULS.Combinations);
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsSLS.Combinations);
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsAccidental.Combinations);
            return CalculationController.GetCriticalCombinations(data.CountryCode, CombinationStructure.Roof, combinations, data.CombinationsAndLoadCases.LoadCases);
        }

        /// <summary>
        /// Single-combination builder with plain loads. It is the only builder here that passes the
        /// country code, and it uses the ordinary axial force with a zero factor.
        /// </summary>
        private static InputParams BuildInputParams(SameSpanData data, int? bayIndex = null, CombinationCritical combination = null)
        {
            return new InputParams(GetLoadings(data, bayIndex), data.LoadWidth, combination, data.CountryCode,
                                   data.DeflectionLimit, data.DeflectionLimit2, GetNed(data), 0f, data.IsSnowLoadAc, null);
        }

        /// <summary>
        /// Fire counterpart of BuildInputParams: the axial force comes from the fire resistance
        /// data, and no country code is passed.
        /// </summary>
        private static InputParams BuildFireInputParams(SameSpanData data, int? bayIndex = null, CombinationCritical combination = null)
        {
            return new InputParams(GetLoadings(data, bayIndex), data.LoadWidth, combination,
                                   data.DeflectionLimit, data.DeflectionLimit2, FireResistanceHelper.GetNedFR(data.FireResistanceData), 0f, data.IsSnowLoadAc, null);
        }

        /// <summary>
        /// The Z and Y fire builders take their loads from the roof-wide values; bayIndex does not
        /// reach GetLoadingsZ or GetLoadingsY.
        /// </summary>
        private static InputParams BuildFireInputParamsZ(SameSpanData data, int? bayIndex = null, CombinationCritical combination = null)
        {
            return new InputParams(GetLoadingsZ(data), data.LoadWidth, combination,
                                   data.DeflectionLimit, data.DeflectionLimit2, FireResistanceHelper.GetNedFR(data.FireResistanceData), 0f, data.IsSnowLoadAc, null);
        }

        private static InputParams BuildFireInputParamsY(SameSpanData data, int? bayIndex = null, CombinationCritical combination = null)
        {
            return new InputParams(GetLoadingsY(data), data.LoadWidth, combination, data.DeflectionLimit, data.DeflectionLimit2,
                                   FireResistanceHelper.GetNedFR(data.FireResistanceData), 0f, data.IsSnowLoadAc, null);

        }

        /// <summary>
        /// Takes the whole list of critical combinations rather than one combination. The Z and Y
        /// variants below differ only in the load dictionary used.
        /// </summary>
        public static InputParams GetInputParams(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex = null)
        {
            return new InputParams(GetLoadings(data, bayIndex), data.LoadWidth, combinations, data.DeflectionLimit, data.DeflectionLimit2,
                                   GetNed(data), 0f, data.IsSnowLoadAc, null);
        }

        public static InputParams GetInputParamsZ(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex = null)
        {
            return new InputParams(GetLoadingsZ(data), data.LoadWidth, combinations, data.DeflectionLimit, data.DeflectionLimit2,
                                   GetNed(data), 0f, data.IsSnowLoadAc, null);
        }

        public static InputParams GetInputParamsY(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex = null)
        {
            return new InputParams(GetLoadingsY(data), data.LoadWidth, combinations, data.DeflectionLimit, data.DeflectionLimit2,
                                   GetNed(data), 0f, data.IsSnowLoadAc, null);
        }

        /// <summary>
        /// The axial force counts only when IsNormalForce is set; otherwise 0 is used, whatever
        /// NormalForce holds.
        /// </summary>
        public static double GetNed(SameSpanData data)
        {
            return data.IsNormalForce ? data.NormalForce : 0;
        }

        /// <summary>
        /// The FR variants use the fire axial force and pass DefaultFactor where the ordinary
        /// variants pass 0f.
        /// </summary>
        public static InputParams GetInputParamsFR(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex = null)
        {
            return new InputParams(GetLoadings(data, bayIndex), data.LoadWidth, combinations, data.DeflectionLimit, data.DeflectionLimit2,
                                   FireResistanceHelper.GetNedFR(data.FireResistanceData), DefaultFactor, data.IsSnowLoadAc, null);
        }

        public static InputParams GetInputParamsFRZ(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex = null)
        {
            return new InputParams(GetLoadingsZ(data), data.LoadWidth, combinations, data.DeflectionLimit, data.DeflectionLimit2,
                                   FireResistanceHelper.GetNedFR(data.FireResistanceData), DefaultFactor, data.IsSnowLoadAc, null);
        }

        public static InputParams GetInputParamsFRY(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex = null)
        {
            return new InputParams(GetLoadingsY(data), data.LoadWidth, combinations, data.DeflectionLimit, data.DeflectionLimit2,
                                   FireResistanceHelper.GetNedFR(data.FireResistanceData), DefaultFactor, data.IsSnowLoadAc, null);
        }

        /// <summary>
        /// With no bay index, the entered area loads are used directly. With a bay index, snow,
        /// wind and accidental snow come from the per-bay helpers. Dictionary.Add throws on a
        /// duplicate key, so each load case type is added exactly once per branch.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadings(SameSpanData data, int? bayIndex)
        {
            IDictionary<TypeOfLoadCase, double> loadings = new Dictionary<TypeOfLoadCase, double>();
            if (bayIndex == null)
            {
                loadings.Add(TypeOfLoadCase.DLr, data.DeadLoad);
                loadings.Add(TypeOfLoadCase.AL, data.SupplementaryLoad);

                // Only for country code De is a second imposed load added under ILe. Other
                // countries get ILh alone.
                if (data.CountryCode == CountryCode.De)
                {
                    loadings.Add(TypeOfLoadCase.ILh, data.ImposedLoad);
                    loadings.Add(TypeOfLoadCase.ILe, data.ImposedLoad2);
                }
                else
                {
                    loadings.Add(TypeOfLoadCase.ILh, data.ImposedLoad);
                }
                if (data.SnowData != null)
                {
                    // An altitude of 1000 or more files the snow under SN2; below that, or when
                    // there is no snow data, it goes under SN1. For example, altitude 999 gives
                    // SN1 and altitude 1000 gives SN2.
                    if (data.SnowData.Altitude >= 1000)
                    {
                        loadings.Add(TypeOfLoadCase.SN2, data.SnowLoad);
                    }
                    else
                    {
                        loadings.Add(TypeOfLoadCase.SN1, data.SnowLoad);
                    }
                }
                else
                {
                    loadings.Add(TypeOfLoadCase.SN1, data.SnowLoad);
                }
                loadings.Add(TypeOfLoadCase.WPr, data.WindPressure);
                // Uplift is stored negated, so a positive WindUplift of 0.6 becomes -0.6, the
                // opposite sign to pressure.
                loadings.Add(TypeOfLoadCase.WUr, -data.WindUplift);
                // Without a bay index, accidental snow is added only when IsSnowLoadAc is set, and
                // only as SAd1.
                if (data.IsSnowLoadAc)
                    loadings.Add(TypeOfLoadCase.SAd1, data.SnowLoadAc);
            }
            else
            {
                loadings.Add(TypeOfLoadCase.DLr, data.DeadLoad);
                loadings.Add(TypeOfLoadCase.AL, data.SupplementaryLoad);

                if (data.CountryCode == CountryCode.De)
                {
                    loadings.Add(TypeOfLoadCase.ILh, data.ImposedLoad);
                    loadings.Add(TypeOfLoadCase.ILe, data.ImposedLoad2);
                }
                else
                {
                    loadings.Add(TypeOfLoadCase.ILh, data.ImposedLoad);
                }
                if (data.SnowData != null)
                {
                    if (data.SnowData.Altitude >= 1000)
                    {
                        loadings.Add(TypeOfLoadCase.SN2, GetSnowLoadForBay(data, bayIndex.Value));
                    }
                    else
                    {
                        loadings.Add(TypeOfLoadCase.SN1, GetSnowLoadForBay(data, bayIndex.Value));
                    }
                }
                else
                {
                    loadings.Add(TypeOfLoadCase.SN1, GetSnowLoadForBay(data, bayIndex.Value));
                }
                // Per bay, wind pressure and uplift are read from the zone tables for that bay.
                // Uplift is negated as in the roof-wide branch.
                loadings.Add(TypeOfLoadCase.WPr, CalculateWindLoadArea(data.BaysCount, data.BayLength, data.WindZonesPressure, data.NumberOfWindZonesPressure, bayIndex.Value));
                loadings.Add(TypeOfLoadCase.WUr, -CalculateWindLoadArea(data.BaysCount, data.BayLength, data.WindZonesUplift, data.NumberOfWindZonesUplift, bayIndex.Value));
                // Per bay, both accidental snow entries are always added, independent of
                // IsSnowLoadAc.
                loadings.Add(TypeOfLoadCase.SAd1, GetSnowForBayAcc_1(data, bayIndex.Value));
                loadings.Add(TypeOfLoadCase.SAd2, GetSnowForBayAcc_2(data, bayIndex.Value));
            }

            return loadings;
        }

        /// <summary>
        /// Loads normal to the roof plane. RoofAngle is in radians, as Math.Cos and the degree
        /// conversion show. At 30 degrees (0.5236 rad), cos is 0.866, so a dead load of 1.0 gives
        /// 0.866 and a snow load of 1.0 gives 0.75 through cos squared.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadingsZ(SameSpanData data)
        {
            IDictionary<TypeOfLoadCase, double> loadings = new Dictionary<TypeOfLoadCase, double>();
            double cos = Math.Cos(data.RoofAngle);
            double sin = Math.Sin(data.RoofAngle);

            // Dead, supplementary and imposed loads are scaled once by cos, while snow is scaled
            // by cos squared.
            loadings.Add(TypeOfLoadCase.DLr, data.DeadLoad * cos);
            loadings.Add(TypeOfLoadCase.AL, data.SupplementaryLoad * cos);
            if (data.CountryCode == CountryCode.De)
            {
                loadings.Add(TypeOfLoadCase.ILh, data.ImposedLoad * cos);
                loadings.Add(TypeOfLoadCase.ILe, data.ImposedLoad2 * cos);
            }
            else
            {
                loadings.Add(TypeOfLoadCase.ILh, data.ImposedLoad * cos);
            }
            if (data.SnowData != null)
            {
                // Above 60 degrees, snow is zero unless IsSnowSlats is true. Exactly 60 degrees
                // fails the greater-than test, so full snow still applies.
                if (data.RoofAngle * 180 / Math.PI > 60)
                {
                    if (data.SnowData.IsSnowSlats == true)
                    {
                        if (data.SnowData.Altitude >= 1000)
                        {
                            loadings.Add(TypeOfLoadCase.SN2, data.SnowLoad * cos * cos);
                        }
                        else
                        {
                            loadings.Add(TypeOfLoadCase.SN1, data.SnowLoad * cos * cos);
                        }
                    }
                    else if (data.SnowData.Altitude >= 1000)
                    {
                        // The zero entry is still added under the type matching the altitude, so
                        // the key set matches the non-steep case.
                        loadings.Add(TypeOfLoadCase.SN2, 0);
                    }
                    else
                    {
                        loadings.Add(TypeOfLoadCase.SN1, 0);
                    }

                }
                else
                {
                    if (data.SnowData.Altitude >= 1000)
                    {
                        loadings.Add(TypeOfLoadCase.SN2, data.SnowLoad * cos * cos);
                    }
                    else
                    {
                        loadings.Add(TypeOfLoadCase.SN1, data.SnowLoad * cos * cos);
                    }
                }
            }
            else
            {
                if (data.RoofAngle * 180 / Math.PI > 60)
                {
                    // SnowData is null in this branch, so the slats test is false and steep roofs
                    // get zero snow.
                    if (data.SnowData?.IsSnowSlats == true)
                    {
                        loadings.Add(TypeOfLoadCase.SN1, data.SnowLoad * cos * cos);
                    }
                    else
                    {
                        loadings.Add(TypeOfLoadCase.SN1, 0);
                    }
                }
                else
                {
                    loadings.Add(TypeOfLoadCase.SN1, data.SnowLoad * cos * cos);
                }
            }
            // Wind already acts normal to the roof, so pressure and negated uplift are taken
            // unscaled.
            loadings.Add(TypeOfLoadCase.WPr, data.WindPressure);
            loadings.Add(TypeOfLoadCase.WUr, -data.WindUplift);
            if (data.IsSnowLoadAc)
            {
                // Accidental snow uses a strict less-than 60 test, so exactly 60 degrees gives
                // zero unless slats are present. Slats count here, unlike in GetLoadingsY.
                if (data.RoofAngle * 180 / Math.PI < 60 || data.SnowData?.IsSnowSlats == true)
                {
                    loadings.Add(TypeOfLoadCase.SAd1, data.SnowLoadAc * cos * cos);
                }
                else
                {
                    loadings.Add(TypeOfLoadCase.SAd1, 0);
                }
            }

            return loadings;
        }

        /// <summary>
        /// Components along the roof plane. At 30 degrees, sin is 0.5, so a dead load of 1.0 gives
        /// 0.5, and a snow load of 1.0 gives 0.433 through sin·cos.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadingsY(SameSpanData data)
        {
            double cos = Math.Cos(data.RoofAngle);
            double sin = Math.Sin(data.RoofAngle);
            IDictionary<TypeOfLoadCase, double> loadings = new Dictionary<TypeOfLoadCase, double>();

            // Every gravity term uses sin where GetLoadingsZ uses cos. Snow uses sin·cos where
            // GetLoadingsZ uses cos squared.
            loadings.Add(TypeOfLoadCase.DLr, data.DeadLoad * sin);
            loadings.Add(TypeOfLoadCase.AL, data.SupplementaryLoad * sin);
            if (data.CountryCode == CountryCode.De)
            {
                loadings.Add(TypeOfLoadCase.ILh, data.ImposedLoad * sin);
                loadings.Add(TypeOfLoadCase.ILe, data.ImposedLoad2 * sin);
            }
            else
            {
                loadings.Add(TypeOfLoadCase.ILh, data.ImposedLoad * sin);
            }
            if (data.SnowData != null)
            {
                // Same 60-degree and slats rules as in GetLoadingsZ, applied to the sin·cos
                // component.
                if (data.RoofAngle * 180 / Math.PI > 60)
                {
                    if (data.SnowData.IsSnowSlats == true)
                    {
                        if (data.SnowData.Altitude >= 1000)
                        {
                            loadings.Add(TypeOfLoadCase.SN2, data.SnowLoad * sin * cos);
                        }
                        else
                        {
                            loadings.Add(TypeOfLoadCase.SN1, data.SnowLoad * sin * cos);
                        }
                    }
                    else if (data.SnowData.Altitude >= 1000)
                    {
                        loadings.Add(TypeOfLoadCase.SN2, 0);
                    }
                    else
                    {
                        loadings.Add(TypeOfLoadCase.SN1, 0);
                    }

                }
                else
                {
                    if (data.SnowData.Altitude >= 1000)
                    {
                        loadings.Add(TypeOfLoadCase.SN2, data.SnowLoad * sin * cos);
                    }
                    else
                    {
                        loadings.Add(TypeOfLoadCase.SN1, data.SnowLoad * sin * cos);
                    }
                }
            }
            else
            {
                if (data.RoofAngle * 180 / Math.PI > 60)
                {
                    if (data.SnowData?.IsSnowSlats == true)
                    {
                        loadings.Add(TypeOfLoadCase.SN1, data.SnowLoad * sin * cos);
                    }
                    else
                    {
                        loadings.Add(TypeOfLoadCase.SN1, 0);
                    }
                }
                else
                {
                    loadings.Add(TypeOfLoadCase.SN1, data.SnowLoad * sin * cos);
                }
            }
            // Both wind entries are present but zero, so later lookups for WPr and WUr still find
            // keys.
            loadings.Add(TypeOfLoadCase.WPr, 0);
            loadings.Add(TypeOfLoadCase.WUr, 0);
            if (data.IsSnowLoadAc)
            {
                // Here only the roof angle decides: below 60 degrees accidental snow gets sin·cos,
                // and otherwise zero, whatever the slats setting.
                if (data.RoofAngle * 180 / Math.PI < 60)
                {
                    loadings.Add(TypeOfLoadCase.SAd1, data.SnowLoadAc * sin * cos);
                }
                else
                {
                    loadings.Add(TypeOfLoadCase.SAd1, 0);
                }
            }

            return loadings;
        }

        /// <summary>
        /// Returns true when the ratio l/d lies outside the limits. For example, l=6000 and d=200
        /// give 30, which is within 20..40, so the result is false.
        /// </summary>
        public static bool ValidateSlenderness(double l, double d, double slendernessLimLower, double slendernessLimUpper)
        {
            // With d=0 and l>0, the double division gives infinity, which exceeds the upper limit
            // and returns true. When both are 0 the result is NaN, so both comparisons are false
            // and it returns false.
            return slendernessLimLower > (l / d) || l / d > slendernessLimUpper;
        }

        /// <summary>
        /// Only role 1 reads a value; any other role returns null without calling the service.
        /// </summary>
        private double? ReadFemValue(IDangerousCombinationUlsSls combination, IFemResultsService femService, int role)
        {
            // Reads reaction index 2 of support index 1 from the span results. If the service
            // returns another result type, the as-cast yields null and the member access throws.
            return role == 1 ? (femService.GetResults(combination) as SameSpanFemResultsService.SpanResults).Supports[1].Reactions[2] : null;
        }
    }
}
