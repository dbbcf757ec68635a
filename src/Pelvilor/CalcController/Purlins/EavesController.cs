/*
 * Checks eaves purlins: for each strut count and each profile, every critical Z/Y load-combination
 * pair is run through the profile checks, the governing result is kept, and when fire resistance
 * is enabled the governing fire result is attached to it. Z-axis loads come from GetLoadingsZ
 * (roof, gutter, cladding, snow, wind, imposed) and Y-axis loads from wall wind; the
 * GetInputParams* builders turn them into check inputs for the combinations chosen by
 * GetCriticalCombinations. Calculate then adds two stability loading results, the Z one including
 * snow-drift compression, and per-load-case support reactions from GetReactions3D.
 */
using CI.Geometry3D;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Reactions = Pelvilor.CalcController.Checks.InputParamsEaves;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Stateless apart from the base-class state passed through the constructor; all load helpers
    /// are static and work only from the EavesData they receive.
    /// </summary>
    public class EavesController : CalculationController
    {
        /// <summary>
        /// Combination factor passed only to the fire-situation builders (GetInputParamsFr,
        /// GetInputParamsFREaves); the ambient builders pass 0.0f instead.
        /// </summary>
        private const float PSI0 = 0.2f;

        public EavesController(
            CancellationToken ct,
            IProgress<ProgressChangedEventArgs> progress,
            string projectWorkingDir)
            : base(ct, progress, projectWorkingDir)
        { }

        /// <summary>
        /// Runs the profile loop first and the stability and reactions steps afterwards, all packed
        /// into one SameSpanResultsSleevedButt.
        /// </summary>
        public override ICheckResults Calculate(object model)
        {
            // The "as" cast means a null model and a model of another type both end in the
            // ArgumentNullException below.
            var data = model as EavesData;
            if (data == null)
                throw new ArgumentNullException(Resources.SR.ModelNotSet);

            var profiles = ProfilesE.GetInstance(data.CountryCode);
            // Ambient-temperature calculator built from the catalogue's yield strength and
            // modulus; CalculateFireResistance reuses it next to its own fire calculator.
            var mprlMaterial = new ProfileCheckCalculator3(profiles.Fy, profiles.E);

            var purlinMaterial = new EavesProfileCheck(data, profiles);

            // Each pair holds the critical combination for the Z axis and for the Y axis; the Z
            // member's LoadSituation decides whether a pair counts as a fire case.
            IList<(CombinationCritical Z, CombinationCritical Y)> combinations = GetCriticalCombinations(data);

            // Built from all Z combinations at once; used later only for the stability result and
            // the snow-drift compression, not for the per-profile checks.
            var inputParamsZ = GetInputParamsEaves(data, Axis.Z, combinations.Select(x => x.Z).ToList());

            var inputParamsY = GetInputParamsEaves(data, Axis.Y, combinations.Select(x => x.Y).ToList());

            var profileResults = new List<ProfileResult>(profiles.Count * 3);
            double? horizontalDeflectionLength = null;
            double? epsilon = null;
            NegativeDeflectionInfo cNegInfo = null;

            // The outer loop multiplies the result count: profileResults ends with one entry per
            // strut count and profile, in that order.
            foreach (var struts in Common.DataTools.GetStrutsCount(data.Struts))
            {
                foreach (var profile in profiles.Values)
                {
                    // Tuples collected per combination so PurlinHelpers.GetCriticalResult can
                    // choose the governing one for this profile and strut count.
                    var results = new List<(ProfileResult profile, NegativeDeflectionInfo cNegInfo, double? axialForceAndMomentInterationFactor,
                        double? epsilon, CombinationCritical combination)>();
                    var resultsFire = new List<(ProfileResult profile,
                        NegativeDeflectionInfo cNegInfo, double? axialForceAndMomentInterationFactor,
                        double? epsilon, CombinationCritical combination)>();

                    // Fire pairs are skipped unless fire resistance data exists and is switched
                    // on; every other pair is checked at ambient temperature.
                    foreach (var combinationCritical in combinations)
                    {
                        if (combinationCritical.Z.LoadSituation.IsFire())
                        {
                            if (data.FireResistanceData == null || !data.FireResistanceData.IsFireResistance())
                            {
                                continue;
                            }
                        }

                        var loadingsZ = combinationCritical.Z;
                        var loadingsY = combinationCritical.Y;

                        // Inputs are rebuilt for this single pair so the check sees only its
                        // loads, unlike the all-combination inputs built before the loop.
                        var inputParamsEavesY = GetInputParamsEaves(data, Axis.Y, new List<CombinationCritical> { loadingsY });
                        var inputParamsEavesZ = GetInputParamsEaves(data, Axis.Z, new List<CombinationCritical> { loadingsZ });
                        ProfileResult[] result = purlinMaterial.CalculateProfileResults(mprlMaterial, true, inputParamsEavesY, inputParamsEavesZ, profile, struts);

                        if (data.FireResistanceData != null)
                        {
                            if (data.FireResistanceData.IsFireResistance() && combinationCritical.Z.LoadSituation.IsFire())
                            {
                                // CalculateFireResistance writes into the same result array, so
                                // result[0] added to both lists below is the object it has already
                                // changed.
                                CalculateFireResistance(data, combinationCritical, profiles, mprlMaterial, purlinMaterial, struts, profile, result);
                                resultsFire.Add((result[0], cNegInfo, horizontalDeflectionLength, epsilon, combinationCritical.Z));
                            }
                        }

                        // Fire pairs land here too, so the ambient selection also sees them after
                        // CalculateFireResistance has changed them.
                        results.Add((result[0], cNegInfo, horizontalDeflectionLength, epsilon, combinationCritical.Z));
                    }

                    // combinationResult.Item1 is the governing ProfileResult stored in
                    // profileResults below.
                    var combinationResult = PurlinHelpers.GetCriticalResult(results.ToList());
                    var resultFr = PurlinHelpers.GetCriticalFireResistance(resultsFire);
                    // The fire result is attached only when one exists and it carries its own
                    // ProfileResult; otherwise the ambient result goes in without fire data.
                    if (resultFr.Item1 != null)
                    {
                        if (resultFr.Item1.ProfileResult != null)
                        {
                            combinationResult.Item1.FireResistance = resultFr.Item1;
                        }
                    }
                    profileResults.Add(combinationResult.Item1);
                }
            }

            // stability
            InputParams reactionsEavesZ = null;
            InputParams reactionsEavesY = null;
            // Reactions for the stability results stay null unless fire resistance is enabled, in
            // which case they are built with the fire builders over all combinations.
            if (data.FireResistanceData.IsFireResistance())
            {
                reactionsEavesY = GetInputParamsFr(data, Axis.Y, combinations.Select(x => x.Y).ToList());
                reactionsEavesZ = GetInputParamsFr(data, Axis.Z, combinations.Select(x => x.Z).ToList());
            }

            double compressionFromSnowDriftsZ = 0;
            double compressionFromSnowDriftsY = 0;
            // Drift compression is the base Axis00 value plus half the centres times the snow
            // excess (drift peak minus base snow), times one factor entry; it stays 0 without
            // drifts or factors.
            if (data.IsSnowDrifts)
            {
                if (inputParamsZ.SdSnowForceFactors != null)
                {
                    // Example: Axis00 = 1, drift 3, snow 1, Centres 2, factor 0.5 gives 1 + 2 × 2
                    // × 0.5 × 0.5 = 2.
                    compressionFromSnowDriftsZ = inputParamsZ.Axis00 + (data.SnowDrifts.Value - data.RoofLoad.SnowLoad) * data.Centres * 0.5 * inputParamsZ.SdSnowForceFactors[5];
                    compressionFromSnowDriftsY = inputParamsZ.Axis00Y + (data.SnowDrifts.Value - data.RoofLoad.SnowLoad) * data.Centres * 0.5 * inputParamsZ.SdSnowForceFactorsY[5];
                }
            }

            double compresionFromSnowDriftsAcc01 = 0.0;
            // The same pattern for the first accidental snow case, using Axis00Acc1 and entry 8 of
            // Sd1SnowForce; it needs the accidental case active both on data and on SnowData.
            if (PurlinHelpers.IsFirstAcc(data) && data.IsSnowLoadAcc1)
                if (data.SnowData != null && data.SnowData.IsSnowLoadAcc1)
                    if (inputParamsZ.Sd1SnowForce != null)
                        compresionFromSnowDriftsAcc01 = inputParamsZ.Axis00Acc1 + (data.SnowDriftsAcc1.Value - data.SnowLoadAcc1) * data.Centres * 0.5 * inputParamsZ.Sd1SnowForce[8];

            double compresionFromSnowDriftsAcc02 = 0.0;
            // Second accidental snow case, using Axis00Acc2 and entry 9 of Sd2SnowForce.
            if (PurlinHelpers.IsSecondAcc(data) && data.IsSnowLoadAcc2)
                if (data.SnowData != null && data.SnowData.IsSnowLoadAcc2 && inputParamsZ.Sd2SnowForce != null)
                    compresionFromSnowDriftsAcc02 = inputParamsZ.Axis00Acc2 + (data.SnowDriftsAcc2.Value - data.SnowLoadAcc2) * data.Centres * 0.5 * inputParamsZ.Sd2SnowForce[9];

            // Only the largest of the three Z compressions reaches the stability result; the Y
            // compression is passed as is.
            LoadingResult profileResultStability = InputParamsFactory.GetLoadingResultZ(inputParamsZ,
                reactionsEavesZ,
                Math.Max(compressionFromSnowDriftsZ, Math.Max(compresionFromSnowDriftsAcc01, compresionFromSnowDriftsAcc02)),
                compressionFromSnowDriftsY);

            // Fixed identifiers mark the two stability loading results inside the returned
            // results.
            profileResultStability.Id = @"D5F65EF1-FDB3-40AF-93D3-8728DCC2E310";

            LoadingResult optimizerInputY = InputParamsFactory.GetLoadingResultY(inputParamsY, reactionsEavesY);

            optimizerInputY.Id = @"917F5B69-240A-4B1B-82C0-528425468F59";

            // profileResults is passed together with the two stability results and the purlin
            // stability setting.
            SameSpanResultsSleevedButt sameSpanResults = new SameSpanResultsSleevedButt(profileResults, new[] { profileResultStability, optimizerInputY }, data.PurlinStability);
            sameSpanResults.System = TalvedexSystem.Eaves;
            sameSpanResults.CountryCode = data.CountryCode;
            // Reactions cover every catalogue profile, not only the checked ones.
            sameSpanResults.Reactions.ReactionsLoadCase = GetReactions3D(data, profiles.Values.ToList());

            return sameSpanResults;
        }

        /// <summary>
        /// Fills profileResult in place: each entry gets its fire resistance and a fire-side
        /// ProfileResult, while its own results are reset through SetResultsTo(0).
        /// </summary>
        private static void CalculateFireResistance(EavesData purlinData, (CombinationCritical, CombinationCritical) loadingTupple, ProfilesE profiles,
            ProfileCheckCalculator3 mprlMaterial, EavesProfileCheck purlinMaterial, int bay, ProfileChars myProfileChars, ProfileResult[] profileResult)
        {
            // Item1 is the Z combination and Item2 the Y combination, matching the tuple order
            // from GetCriticalCombinations.
            var inputParamsEavesZ = GetInputParamsFREaves(purlinData, Axis.Z, new List<CombinationCritical> { loadingTupple.Item1 });
            var inputParamsEavesY = GetInputParamsFREaves(purlinData, Axis.Y, new List<CombinationCritical> { loadingTupple.Item2 });
            var veryLimitedDeformationLimitProvider = new ProfileFireCalculation(new SteelTemperatureCalculator(), profiles.Fy, profiles.E);
            // result is the ambient-material check under fire-situation loads; result2 below runs
            // the same inputs through the fire calculator.
            ProfileResult[] result = purlinMaterial.CalculateProfileResults(mprlMaterial, true, inputParamsEavesY, inputParamsEavesZ, myProfileChars, bay);
            // Fire resistances are derived from the ambient results in result, one per entry.
            FireResistance[] fireResistances = veryLimitedDeformationLimitProvider.CalculateAllResistances(myProfileChars, result, purlinData.FireResistanceData, false, false);

            ProfileResult[] result2 = purlinMaterial.CalculateProfileResults(veryLimitedDeformationLimitProvider, true, inputParamsEavesY, inputParamsEavesZ, myProfileChars, bay);

            // Walks only as far as the shorter of the fire-resistance and target arrays, so extra
            // entries in either are left alone.
            for (int i = 0; i < fireResistances.Count() && i < profileResult.Count(); i++)
            {
                profileResult[i].SetResultsTo(0);
                profileResult[i].FireResistance = fireResistances[i];
                // The critical-temperature method reports the ambient-material results but takes C4U, and
                // C4D for sandwich panels only, from the fire calculation.
                if (purlinData.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    // The ambient object is stored and then edited, so the C4D and C4U values
                    // written next are changed on result[i] itself.
                    profileResult[i].FireResistance.ProfileResult = result[i];
                    if (purlinData.PurlinStability.IsSandwichPanel())
                    {
                        profileResult[i].FireResistance.ProfileResult.C4D = result2[i].C4D;
                        profileResult[i].FireResistance.ProfileResult.C4U = result2[i].C4U;
                    }
                    else
                    {
                        // Without a sandwich panel C4D is forced to 0.0; only C4U comes from the
                        // fire calculation.
                        profileResult[i].FireResistance.ProfileResult.C4D = 0.0;
                        profileResult[i].FireResistance.ProfileResult.C4U = result2[i].C4U;
                    }
                }
                else
                {
                    // Other methods take the whole fire-calculator result.
                    profileResult[i].FireResistance.ProfileResult = result2[i];
                }
            }
        }

        /// <summary>
        /// Builds a list whose first entry is the self-weight case and then one entry per non-SW Z
        /// load case; each entry holds two node reactions from GetReactions.
        /// </summary>
        private static IList<LoadCasesReaction3D> GetReactions3D(EavesData purlinData, IList<ProfileChars> profileCharsList, int? bayIndex = null)
        {
            var result = new List<LoadCasesReaction3D>();

            LoadCasesReaction3D loadCasesReaction0 = new Checks.LoadCasesReaction3D();
            // A mass centre of 0 gives Rz = 0 on both nodes; the real self-weight reactions go per
            // profile into NodeSWReaction3D.
            loadCasesReaction0.NodeReaction3D = GetReactions(purlinData, 0, 1);
            loadCasesReaction0.TypeOfLoadCase = TypeOfLoadCase.SW;

            if (profileCharsList != null)
            {
                foreach (var profile in profileCharsList)
                {
                    var profileReaction = new Checks.Reaction3DCrossSection
                    {
                        CrossSectionName = profile.Name,
                        ModelId = 1
                    };
                    // Each profile's reactions are its mass centre times BeamLength / 2 at each
                    // node.
                    double massCentrumProfil = InputParamsFactory.GetMassCentrum(profile);
                    profileReaction.NodeReaction3D = GetReactions(purlinData, massCentrumProfil, 1);

                    loadCasesReaction0.NodeSWReaction3D.Add(profileReaction);
                }
            }

            result.Add(loadCasesReaction0);

            // Passes bayIndex straight through; a non-null value makes GetLoadingsZ throw
            // NotImplementedException.
            foreach (var loading in GetLoadingsZ(purlinData, bayIndex))
            {
                // SW was already emitted above with per-profile entries; its 0 value from
                // GetLoadingsZ would add nothing.
                if (loading.Key == TypeOfLoadCase.SW)
                    continue;

                // Half the centres converts a load per area into a line load on this purlin.
                double moment = purlinData.Centres * 0.5;

                double gutter = 0;
                // Only the DLw case gets the gutter area added, and only when a gutter is present.
                if (loading.Key == TypeOfLoadCase.DLw)
                {
                    gutter = purlinData.IsGutter ? EavesDataTools.GetGutterArea(purlinData) : 0;
                }

                var stuff = new Checks.LoadCasesReaction3D();
                // Uniform case: each node carries (value × Centres/2 + gutter) × BeamLength/2;
                // e.g. value 1, Centres 2, BeamLength 6 gives 3 per node.
                stuff.NodeReaction3D = GetReactions(purlinData, loading.Value * moment + gutter, 1);

                if (loading.Key == TypeOfLoadCase.SN1 ||
                    loading.Key == TypeOfLoadCase.SN2)
                {
                    // With drifts the uniform Rz values are replaced by a triangular drift plus a
                    // uniform base load; without drifts the uniform values above stay.
                    if (purlinData.IsSnowDrifts)
                    {
                        double w = purlinData.SnowDrifts.Length;
                        double w0 = purlinData.RoofLoad.SnowLoad;
                        // A drift longer than the beam is cut at the beam end, and w0 becomes the
                        // value MathHelper.Interpolate gives from the drift peak, drift length,
                        // base load and beam length.
                        if (purlinData.SnowDrifts.Length > purlinData.BeamLength)
                        {
                            w = purlinData.BeamLength;
                            w0 = MathHelper.Interpolate(0.0, purlinData.SnowDrifts.Value, purlinData.SnowDrifts.Length, w0, w);
                        }
                        double p = purlinData.SnowDrifts.Value;

                        // R1 and R4 are the end reactions of a triangle with peak (p − w0) ×
                        // Centres/2 over length w at node 0; they add up to the triangle's total
                        // load.
                        double R1 = ((p - w0) * purlinData.Centres * 0.5) * w / (2.0 * purlinData.BeamLength) *
                                     ((2.0 / 3.0) * w + purlinData.BeamLength - w);

                        double R4 = ((p - w0) * purlinData.Centres * 0.5) * w * w / (6.0 * purlinData.BeamLength);
                        // Example: p 3, w0 1, Centres 2, L 6, w 3 gives R1 2.5, R4 0.5 and a
                        // uniform share of 3, so Rz is 5.5 and 3.5.
                        stuff.NodeReaction3D[0].Rz = R1 + w0 * purlinData.BeamLength / 2.0 * moment;
                        stuff.NodeReaction3D[1].Rz = R4 + w0 * purlinData.BeamLength / 2.0 * moment;
                    }
                }
                else if (PurlinHelpers.IsFirstAcc(purlinData) && loading.Key == TypeOfLoadCase.SAd1)
                {
                    if (purlinData.IsSnowDriftsAcc1)
                    {
                        double w = purlinData.SnowDriftsAcc1.Length;
                        double w0 = purlinData.SnowLoadAcc1;
                        if (purlinData.SnowDriftsAcc1.Length > purlinData.BeamLength)
                        {
                            w = purlinData.BeamLength;
                            w0 = MathHelper.Interpolate(0.0, purlinData.SnowDriftsAcc1.Value, purlinData.SnowDriftsAcc1.Length, w0, w);
                        }
                        double p = purlinData.SnowDriftsAcc1.Value;

                        double R1 = ((p - w0) * purlinData.Centres * 0.5) * w / (2.0 * purlinData.BeamLength) *
                                     ((2.0 / 3.0) * w + purlinData.BeamLength - w);

                        double R4 = ((p - w0) * purlinData.Centres * 0.5) * w * w / (6.0 * purlinData.BeamLength);
                        stuff.NodeReaction3D[0].Rz = R1 + w0 * purlinData.BeamLength / 2.0 * moment;
                        stuff.NodeReaction3D[1].Rz = R4 + w0 * purlinData.BeamLength / 2.0 * moment;
                    }

                }
                else if (PurlinHelpers.IsSecondAcc(purlinData))
                {
                    if (loading.Key == TypeOfLoadCase.SAd2)
                    {
                        if (purlinData.IsSnowDriftsAcc2)
                        {
                            double w = purlinData.SnowDriftsAcc2.Length;
                            double w0 = purlinData.SnowLoadAcc2;
                            if (purlinData.SnowDriftsAcc2.Length > purlinData.BeamLength)
                            {
                                w = purlinData.BeamLength;
                                w0 = MathHelper.Interpolate(0.0, purlinData.SnowDriftsAcc2.Value, purlinData.SnowDriftsAcc2.Length, w0, w);
                            }
                            double p = purlinData.SnowDriftsAcc2.Value;

                            double R1 = ((p - w0) * purlinData.Centres * 0.5) * w / (2.0 * purlinData.BeamLength) *
                                         ((2.0 / 3.0) * w + purlinData.BeamLength - w);

                            double R4 = ((p - w0) * purlinData.Centres * 0.5) * w * w / (6.0 * purlinData.BeamLength);
                            stuff.NodeReaction3D[0].Rz = R1 + w0 * purlinData.BeamLength / 2.0 * moment;
                            stuff.NodeReaction3D[1].Rz = R4 + w0 * purlinData.BeamLength / 2.0 * moment;
                        }
                    }
                }

                stuff.TypeOfLoadCase = loading.Key;
                result.Add(stuff);
            }

            return result;
        }

        /// <summary>
        /// Returns two reactions for nodes nodeId and nodeId + 1, each with Rz = massCentrum ×
        /// BeamLength / 2, i.e. half of a uniform load over the span.
        /// </summary>
        private static List<Reaction3D> GetReactions(EavesData purlinData, double massCentrum, int nodeId)
        {
            List<Reaction3D> reactionsList = new List<Reaction3D>();
            Reaction3D reaction = new Reaction3D();
            double moment = massCentrum * purlinData.BeamLength / 2;
            reaction.NodeId = nodeId;
            reaction.NodeName = nodeId.ToString();
            reaction.Rz = moment;
            reactionsList.Add(reaction);
            reaction = new Reaction3D();
            reaction.NodeId = nodeId + 1;
            reaction.NodeName = (nodeId + 1).ToString();
            reactionsList.Add(reaction);
            reaction.Rz = moment;

            return reactionsList;
        }


        /// <summary>
        /// The ULS, SLS and accidental combinations are merged into one list before the provider
        /// picks the critical Z/Y pairs for a roof structure.
        /// </summary>
        public static IList<(CombinationCritical Z, CombinationCritical Y)> GetCriticalCombinations(EavesData data)
        {
            var combinationsList = new List<Combination>();
            combinationsList.AddRange(data.CombinationsAndLoadCases.CombinationsULS.Combinations);
            combinationsList.AddRange(data.CombinationsAndLoadCases.CombinationsSLS.Combinations);
            combinationsList.AddRange(data.CombinationsAndLoadCases.CombinationsAccidental.Combinations);

            return GetCriticalProvider.GetEavesCriticalLoadCombination(
                data.CountryCode,
                CombinationStructure.Roof,
                combinationsList,
                data.CombinationsAndLoadCases.LoadCases);
        }

        /// <summary>
        /// Z axis: roof and cladding loads over half the centres; Y axis: wall wind over the wall
        /// wind load width. Ambient situation with psi0 0 and accidental snow added only when the
        /// matching case is active.
        /// </summary>
        public static Reactions GetInputParamsEaves(EavesData data, Axis axis, IList<CombinationCritical> combinations, int? bayIndex = null)
        {
            if(axis == Axis.Z)
            {
                var moment = data.Centres * 0.5;

                IDictionary<TypeOfLoadCase, double> loadings = GetLoadingsZ(data, bayIndex);

                var inputParams = InputParamsFactory.PurlinGetInputParams(
                    loadings,
                    moment,
                    combinations,
                    data.VerticalDeflectionLimit,
                    data.VerticalDeflectionLimit2,
                    ned: GetNed(data),
                    psi0: 0.0f,
                    addSnowAcc: PurlinHelpers.IsFirstAcc(data) && data.IsSnowLoadAcc1,
                    addSnowAcc2: PurlinHelpers.IsSecondAcc(data) && data.IsSnowLoadAcc2,
                    wind: null);

			    // With a gutter the inputs are built a second time with the gutter added to SW,
			    // but the wind forces are taken from the first, gutter-free build.
			    if (data.IsGutter)
		        {
                    // This is the same dictionary, so the SW entry in loadings is raised in place.
                    var loadingsWithGutter = loadings;
                    // The gutter area is divided by the load width so it sits per unit width like
                    // the other entries, the same form GetReactions3D multiplies back by Centres ×
                    // 0.5.
                    loadingsWithGutter[TypeOfLoadCase.SW] += EavesDataTools.GetGutterArea(data) / moment;
		            var resultAndGutter = InputParamsFactory.PurlinGetInputParams(
			            loadingsWithGutter,
			            moment,
			            combinations,
			            data.VerticalDeflectionLimit,
			            data.VerticalDeflectionLimit2,
			            ned: GetNed(data),
			            psi0: 0.0f,
			            addSnowAcc: PurlinHelpers.IsFirstAcc(data) && data.IsSnowLoadAcc1,
			            addSnowAcc2: PurlinHelpers.IsSecondAcc(data) && data.IsSnowLoadAcc2,
			            wind: null);

                    resultAndGutter.SdWindForce = inputParams.SdWindForce;
                    resultAndGutter.SdWindOptimalisationForce = inputParams.SdWindOptimalisationForce;
                    return resultAndGutter;
                }
                return inputParams;
            }
            else
            {
                var moment = EavesDataTools.GetWallWindLoadWidth(data);
                // The Y axis carries only the two wall-wind cases from Loadings.
                IDictionary<TypeOfLoadCase, double> loadings = Loadings(data);
                return InputParamsFactory.PurlinGetInputParams(
                    loadings,
                    moment,
                    combinations,
                    data.VerticalDeflectionLimit,
                    data.VerticalDeflectionLimit2,
                    ned: GetNed(data),
                    psi0: 0.0f,
                    addSnowAcc: PurlinHelpers.IsFirstAcc(data) && data.IsSnowLoadAcc1,
                    addSnowAcc2: PurlinHelpers.IsSecondAcc(data) && data.IsSnowLoadAcc2,
                    wind: null);
            }
        }

        /// <summary>
        /// Same axis and gutter handling as GetInputParamsEaves, but built through GetInputParamsFR
        /// with the fire normal force from FireResistanceHelper.GetNedFR and PSI0.
        /// </summary>
        private static InputParams GetInputParamsFr(EavesData data,  Axis axis, IList<CombinationCritical> combinations, int? bayIndex = null)
        {
            if (axis == Axis.Z)
            {
                var moment = data.Centres * 0.5;

                IDictionary<TypeOfLoadCase, double> loadings = GetLoadingsZ(data, bayIndex);

                var inputParams = InputParamsFactory.GetInputParamsFR(
                    loadings,
                    moment,
                    combinations,
                    data.VerticalDeflectionLimit,
                    data.VerticalDeflectionLimit2,
                    FireResistanceHelper.GetNedFR(data.FireResistanceData),
                    PSI0,
                    false,
                    null);

                if (data.IsGutter)
                {
                    var loadingsWithGutter = loadings;
                    loadingsWithGutter[TypeOfLoadCase.SW] += EavesDataTools.GetGutterArea(data) / moment;
                    var resultAndGutter = InputParamsFactory.GetInputParamsFR(
                        loadingsWithGutter,
                        moment,
                        combinations,
                        data.VerticalDeflectionLimit,
                        data.VerticalDeflectionLimit2,
                        FireResistanceHelper.GetNedFR(data.FireResistanceData),
                        PSI0,
                        false,
                        null);

                    resultAndGutter.SdWindForce = inputParams.SdWindForce;
                    resultAndGutter.SdWindOptimalisationForce = inputParams.SdWindOptimalisationForce;
                    return resultAndGutter;
                }
                return inputParams;
            }
            else
            {
                var moment = EavesDataTools.GetWallWindLoadWidth(data);
                IDictionary<TypeOfLoadCase, double> loadings = Loadings(data);
                return InputParamsFactory.GetInputParamsFR(
                    loadings,
                    moment,
                    combinations,
                    data.VerticalDeflectionLimit,
                    data.VerticalDeflectionLimit2,
                    FireResistanceHelper.GetNedFR(data.FireResistanceData),
                    PSI0,
                    false,
                    null);
            }

        }

        /// <summary>
        /// Same structure again, using the eaves-specific fire builder; CalculateFireResistance
        /// uses it for the single-pair inputs.
        /// </summary>
        public static Reactions GetInputParamsFREaves(EavesData data, Axis axis, IList<CombinationCritical> combinations, int? bayIndex = null)
        {
            if (axis == Axis.Z)
            {
                var moment = data.Centres * 0.5;

                IDictionary<TypeOfLoadCase, double> loadings = GetLoadingsZ(data, bayIndex);

                var inputParams = InputParamsFactory.PurlinGetInputParamsEavesFireResistance(
                    loadings,
                    moment,
                    combinations,
                    data.VerticalDeflectionLimit,
                    data.VerticalDeflectionLimit2,
                    FireResistanceHelper.GetNedFR(data.FireResistanceData),
                    PSI0,
                    false,
                    null);

                if (data.IsGutter)
                {
                    var loadingsWithGutter = loadings;
                    loadingsWithGutter[TypeOfLoadCase.SW] += EavesDataTools.GetGutterArea(data) / moment;
                    var resultAndGutter = InputParamsFactory.PurlinGetInputParamsEavesFireResistance(
                        loadingsWithGutter,
                        moment,
                        combinations,
                        data.VerticalDeflectionLimit,
                        data.VerticalDeflectionLimit2,
                        FireResistanceHelper.GetNedFR(data.FireResistanceData),
                        PSI0,
                        false,
                        null);

                    resultAndGutter.SdWindForce = inputParams.SdWindForce;
                    resultAndGutter.SdWindOptimalisationForce = inputParams.SdWindOptimalisationForce;
                    return resultAndGutter;
                }
                return inputParams;
            }
            else
            {
                var moment = EavesDataTools.GetWallWindLoadWidth(data);
                IDictionary<TypeOfLoadCase, double> loadings = Loadings(data);
                return InputParamsFactory.PurlinGetInputParamsEavesFireResistance(
                    loadings,
                    moment,
                    combinations,
                    data.VerticalDeflectionLimit,
                    data.VerticalDeflectionLimit2,
                    FireResistanceHelper.GetNedFR(data.FireResistanceData),
                    PSI0,
                    false,
                    null);
            }
        }


        /// <summary>
        /// Builds Y-axis fire inputs from two Z optimisation combinations: each is evaluated on
        /// loads, scaled by loadWidth, and the two values plus 0 are split into a non-negative
        /// SdSnowForce and a non-positive SdWindForce.
        /// </summary>
        public static Reactions GetInputParamsYFireResistanceEaves(InputParams inputParamsZ, IDictionary<TypeOfLoadCase, double> loads, double loadWidth,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0 = 0.0f, bool addSnowAc = false,
            IDictionary<TypeOfLoadCase, double> loads4combi = null)
        {
            var result = new Reactions() {WidthOfLoading = loadWidth};

            double sdWind = 0;
            // Item3 of the evaluation is used for this combination and Item1 for the next; each
            // value stays 0 when its combination is null.
            if (inputParamsZ.SdSnowOptimalisationForceZ != null)
            {
                result.SdSnowOptimalisationForceZ = inputParamsZ.SdSnowOptimalisationForceZ;
                sdWind =
                    Combinations.CombiProvider.EvaluateNew(loads, new List<CombinationCritical>() { result.SdSnowOptimalisationForceZ }).Item3 *
                    loadWidth;
            }

            double sdSnow = 0;
            if (inputParamsZ.SdWindForceOptimalisationForceZ != null)
            {
                result.SdWindForceOptimalisationForceZ = inputParamsZ.SdWindForceOptimalisationForceZ;
                var temp = Combinations.CombiProvider.EvaluateNew(loads, new List<CombinationCritical>() { result.SdWindForceOptimalisationForceZ });
                sdSnow = temp.Item1*loadWidth;
            }

            // Example: values 2.0 and −1.5 give SdSnowForce 2.0 and SdWindForce −1.5; with 2.0 and
            // 1.0 SdWindForce is 0.
            result.SdSnowForce = MathHelper.Max(new[] { sdWind, sdSnow, 0.0 });
            result.SdWindForce = MathHelper.Min(new[] { sdWind, sdSnow, 0.0 });

            // Optimisation forces are zeroed, so only the two forces above carry load.
            result.SdSnowOptimalisationForce = 0.0;
            result.SdWindOptimalisationForce = 0.0;

            result.VerticalDeflectionLimit = deflectionLimit;
            result.VerticalDeflectionLimit2 = deflectionLimit2;
            result.NormalForce = ned;
            return result;
        }

        /// <summary>
        /// Returns the axial force only when the normal-force option is on; otherwise 0.
        /// </summary>
        public static double GetNed(EavesData data)
        {
            return data.IsNormalForceEnabled ? data.NormalForce : 0;
        }

        #region Load methods

        /// <summary>
        /// Both wind entries use the larger of wall pressure and uplift, one positive and one
        /// negative; e.g. pressure 0.6 and uplift 0.8 give 0.8 and −0.8.
        /// </summary>
        private static IDictionary<TypeOfLoadCase, double> Loadings(EavesData purlinData)
        {
            Dictionary<TypeOfLoadCase, double> loadingsY = new Dictionary<TypeOfLoadCase, double>();

            LoadData loadData = EavesDataTools.GetWallLoad(purlinData);

            // wind
            loadingsY.Add(TypeOfLoadCase.WPw, Math.Max(loadData.WindPressure, loadData.WindUplift));
            loadingsY.Add(TypeOfLoadCase.WUw, -Math.Max(loadData.WindPressure, loadData.WindUplift));
            return loadingsY;
        }

        /// <summary>
        /// Unlike Loadings, pressure and uplift keep their own values, with uplift negated.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadingsY(EavesData data)
        {
            var loadingsY = new Dictionary<TypeOfLoadCase, double>();
            // wind
            LoadData loadData = EavesDataTools.GetWallLoad(data);
            loadingsY.Add(TypeOfLoadCase.WPw, loadData.WindPressure);
            loadingsY.Add(TypeOfLoadCase.WUw, -loadData.WindUplift);
            return loadingsY;
        }

        /// <summary>
        /// Builds per-area Z load values keyed by load case; only the whole-beam case (bayIndex
        /// null) is supported.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadingsZ(EavesData data, int? bayIndex = null)
        {
            IDictionary<TypeOfLoadCase, double> loadings = new Dictionary<TypeOfLoadCase, double>();

            var moment = data.Centres * 0.5;
            // Gutter self weight plus wall dead load times cladding height; this is a line load,
            // hence the division by the load width for DLw.
            var loadingGutterAndG2 = (data.IsGutter ? data.GutterSelfWeight : 0) + EavesDataTools.GetWallLoad(data).DeadLoad * EavesDataTools.GetCladdingHeight(data);
            LoadData loadData = EavesDataTools.GetRoofLoad(data);

            if (!bayIndex.HasValue)
            {
                // 0. empty
                loadings.Add(TypeOfLoadCase.SW, 0);

                // 1. stala zatizeni na zastresni konstrukci
                loadings.Add(TypeOfLoadCase.DLr, loadData.DeadLoad);

                // 2. stala zatizeni + zavetrna lista (g20)
                loadings.Add(TypeOfLoadCase.DLw, (loadingGutterAndG2) / moment);

                loadings.Add(TypeOfLoadCase.AL, loadData.SupplementaryLoad);

                // 3 snehove zatizeni zakladni
                if (data.SnowData != null)
                {
                    // Altitude 1000 and above selects SN2, lower altitudes or no snow data select
                    // SN1, so exactly one basic snow case is present.
                    if (data.SnowData.Altitude >= 1000)
                        loadings.Add(TypeOfLoadCase.SN2, loadData.SnowLoad);
                    else
                        loadings.Add(TypeOfLoadCase.SN1, loadData.SnowLoad);
                }
                else
                {
                    loadings.Add(TypeOfLoadCase.SN1, loadData.SnowLoad);
                }

                // 4 vitr na objekt
                loadings.Add(TypeOfLoadCase.WPr, loadData.WindPressure);
                // Uplift is stored as a negative value so it acts opposite to pressure.
                loadings.Add(TypeOfLoadCase.WUr, -loadData.WindUplift);

                // 5  sneh v nahodilem stavu
                loadings.Add(TypeOfLoadCase.SAd1, GetSnowForBayAcc_1(data, 1));
                // Both accidental snow cases are always present; their helpers return 0 when the
                // case is off.
                loadings.Add(TypeOfLoadCase.SAd2, GetSnowForBayAcc_2(data, 1));

                // Russia adds a second imposed-load case; all other countries get ILh only.
                if (data.CountryCode == CountryCode.RU)
                {
                    loadings.Add(TypeOfLoadCase.ILh, loadData.ImposedLoad);
                    loadings.Add(TypeOfLoadCase.ILe, loadData.ImposedLoad2);
                }

                // 6 uzitne - pochozi
                else
                {
                    loadings.Add(TypeOfLoadCase.ILh, loadData.ImposedLoad);
                }
            }
            else
            {
                throw new NotImplementedException();
            }

            return loadings;
        }
        
        /// <summary>
        /// Returns 0 when the first accidental snow case is off, the base accidental load without
        /// drifts, and otherwise the load that applies, interpolated when the drift runs past the
        /// beam end.
        /// </summary>
        public static double GetSnowForBayAcc_1(EavesData data, int bay)
        {
            if (!data.IsSnowLoadAcc1) return 0;
            double load = data.SnowLoadAcc1;
            if (data.SnowDriftsAcc1.Length > data.BeamLength)
            {
                load = MathHelper.Interpolate(0.0, data.SnowDriftsAcc1.Value, data.SnowDriftsAcc1.Length, load, data.BeamLength);
            }

            return data.IsSnowDriftsAcc1 ? load : data.SnowLoadAcc1;
        }

        /// <summary>
        /// Same rules as GetSnowForBayAcc_1 for the second accidental snow case.
        /// </summary>
        public static double GetSnowForBayAcc_2(EavesData data, int bay)
        {
            if (!data.IsSnowLoadAcc2) return 0;
            double load = data.SnowLoadAcc2;
            if (data.SnowDriftsAcc2.Length > data.BeamLength)
            {
                load = MathHelper.Interpolate(0.0, data.SnowDriftsAcc2.Value, data.SnowDriftsAcc2.Length, load, data.BeamLength);
            }

            return data.IsSnowDriftsAcc2 ? load : data.SnowLoadAcc2;
        }
        #endregion
    }
}
