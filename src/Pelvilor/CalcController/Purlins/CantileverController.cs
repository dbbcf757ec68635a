/*
 * Runs the cantilever purlin calculation: every candidate Z profile matching the project's
 * reference height is placed into one structural model and solved in a single FEM run, then
 * checked profile by profile. Calculate validates the injected builder, FEM service and results
 * cache, builds the model, and uses SetupSectionProps to map each finite element to full-stiffness
 * and, when needed, reduced-stiffness cross-sections. It then feeds each profile's spans through
 * the same purlin check calculator and collects beam results, self-weight reactions and cached FEM
 * results into one CantileverResults. The order matters: the cache is cleared before the loop,
 * initialized per profile before checks run, and filled after them. The FEM data is released at
 * the end.
 */
using GALVENO.Services.Common;
using CI.StructModel;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CI.StructModel.Libraries.CrossSection;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Controller for calculation of cantilever purlins
    /// </summary>
    public class CantileverController : CalculationController
    {
        /// <summary>
        /// Adds nothing of its own; the cancellation token, progress sink and working directory are
        /// all held by the base controller.
        /// </summary>
        public CantileverController(CancellationToken ct, IProgress<ProgressChangedEventArgs> progress, string projectWorkingDir)
            : base(ct, progress, projectWorkingDir)
        {
        }

        /// <summary>
        /// Expects a CantileverData model and a builder, FEM service and results cache already set
        /// on the base; any missing or wrongly typed dependency throws before any work starts.
        /// </summary>
        public override ICheckResults Calculate(object model)
        {
            var loc_data = model as CantileverData;
            // The "as" cast yields null both for a null model and for a model of another type, so
            // both cases end up as ArgumentNullException.
            if (loc_data == null)
            {
                throw new ArgumentNullException("model:" + nameof(CantileverData));
            }

            // Only a cantilever-capable builder can produce the per-profile span indices used
            // below.
            var structuralBuilder = StructuralModelBuilder as ICantileverStructuralModelBuilder;
            if (structuralBuilder == null)
            {
                throw new Exception("Invalid Structural Builder");
            }

            if (FemService == null)
            {
                throw new Exception("Missing data model");
            }

            // The results provider must also act as a cache, because results are cleared,
            // initialized and cached per profile through this interface.
            var resultsCache = FemResultsService as IFemResultsCache;
            if (resultsCache == null)
            {
                throw new Exception($"Invalid Results Provider");
            }

            try
            {
                // Only constructs the DirectoryInfo and does not check that the folder exists, so
                // this rejects only paths the constructor refuses, such as null; any such error is
                // rethrown with the path in the message.
                DirectoryInfo outDir = new DirectoryInfo(ProjectWorkingDir);
            }
            catch
            {
                throw new Exception($"Invalid Out directory '{ProjectWorkingDir}'");
            }

            var ticksStart = Stopwatch.StartNew();
            ticksStart.Start();

            // Declared outside the try so the finally block can pass it to Close; it is still null
            // if anything fails before the model is built.
            IServiceInputParam inputParam = null;
            var results = new CantileverResults();
            try
            {
                var criticalCombs = CantileverController.GetCriticalCombinations(loc_data);

                // Candidate profiles are the country's Z profiles whose name starts with the
                // reference height; each one becomes its own set of spans in the shared model.
                var profiles = ProfilesZ.GetInstance(loc_data.CountryCode).Values
                    .Where(cf => cf.Name.StartsWith(loc_data.ReferenceHeight)).ToArray();

                ReportProgress(-1, Pelvilor.Resources.Properties.Resources.BuildingStructModel);

                var typesOfLoadCase = new Dictionary<int, TypeOfLoadCase>();

                // The builder fills typesOfLoadCase through the ref parameter, and every later
                // step uses that map to interpret load cases.
                var buildResult = structuralBuilder.Build(model, ProjectWorkingDir, profiles, ref typesOfLoadCase);
                inputParam = buildResult.inputParams;

                // Progress runs from 0 to the profile count, matching the profileIndex passed to
                // ReportProgress in the loop below.
                MaxProgress = profiles.Length;

                resultsCache.ClearCache();

                IList<DangerousCombination> dangerousCharCombsForULSinSLS = null;
                IList<DangerousCombination> dangerousLoadCasesForULSinSLS = null;

                // One calculator is created for all profiles, with no variable spans, and is
                // reused for each profile's spans.
                var sameSpanProfilesController = CreateSameSpanProfilesController(loc_data, null);

                var developmentControlStripStiffnessForDeflections = loc_data.CalculationSettings.StiffForDefl;

                IDictionary<IElement1D, ICrossSection> nonReducedProps = new Dictionary<IElement1D, ICrossSection>();
                // With full stiffness for deflections no reduced map is needed, so null is passed;
                // SetupSectionProps compares against the same setting and never writes to it in
                // that case.
                IDictionary<IElement1D, ICrossSection> reducedProps = developmentControlStripStiffnessForDeflections == StiffnessesType.Full ? null : new Dictionary<IElement1D, ICrossSection>();

                // Every profile's elements are mapped before solving, so the single FEM run below
                // covers all profiles at once.
                for (int profileIndex = 0; profileIndex < profiles.Length; profileIndex++)
                {
                    var profileName = profiles[profileIndex].Name;
                    SetupSectionProps(profileName, loc_data, buildResult.spanProfileIndices[profileIndex], buildResult.inputParams.StructuralModel, ref nonReducedProps,
                        ref reducedProps);
                }

                // One analysis for the whole model; the per-profile loop below only reads results
                // from it.
                FemService.Calculate(buildResult.inputParams, nonReducedProps, reducedProps, 40);

                for (var profileIndex = 0; profileIndex < profiles.Length; profileIndex++)
                {
                    string profile = profiles[profileIndex].Name;
                    // The first two spans of the profile's span list are labelled with the current
                    // profile before results are initialized, so the list must hold at least two
                    // spans.
                    buildResult.spanProfileIndices[profileIndex].profileSpan[0].Profile = profile;
                    buildResult.spanProfileIndices[profileIndex].profileSpan[1].Profile = profile;

                    ReportProgress(profileIndex,
                        Pelvilor.Resources.Properties.Resources.CalculatingFEM + @" " + profile);

                    // Must run before the checks, because the calculator reads this profile's
                    // results through FemResultsService, which is the same cache object.
                    resultsCache.InitializeResults(inputParam, loc_data,
                        buildResult.spanProfileIndices[profileIndex].profileSpan,
                        criticalCombs, typesOfLoadCase);

                    var cantileverResults = sameSpanProfilesController.Calculate(FemResultsService, buildResult.spanProfileIndices[profileIndex],
                        criticalCombs, typesOfLoadCase);
                    // ModelId is the profile's position in the filtered profile array.
                    cantileverResults.ModelId = profileIndex;

                    results.BeamResults.Add(cantileverResults);

                    // Both lists are computed only on the first profile, since ToList never
                    // returns null, and are then reused for caching every later profile.
                    if (dangerousCharCombsForULSinSLS == null || dangerousLoadCasesForULSinSLS == null)
                    {
                        // Find dangerous combs for calculation of deformation in serviceability
                        var loc_DangerousCombinationsAll =
                            resultsCache.GetDangerousCombinationsNew(criticalCombs, typesOfLoadCase);

                        // take ULS dangerous combs
                        dangerousCharCombsForULSinSLS = CalculateControlStripDangerousCombs(loc_DangerousCombinationsAll);
                        // take charact. combs
                        dangerousLoadCasesForULSinSLS = CalculateControlStripDeflectionDangerousCombs(loc_DangerousCombinationsAll);
                    }

                    // Self-weight reaction is taken over the element range of this profile's left
                    // part, femIndexStartLeft to femIndexLastLeft.
                    results.Reactions.ModelSWReaction3D.Add(resultsCache.GetSWReaction(
                        buildResult.spanProfileIndices[profileIndex].femIndexStartLeft, buildResult.spanProfileIndices[profileIndex].femIndexLastLeft, profileIndex));

                    // Stores this profile's results under its name, limited to the same element
                    // range and the ULS and characteristic combinations found above.
                    resultsCache.CacheResults(
                        profile, buildResult.spanProfileIndices[profileIndex].femIndexStartLeft, buildResult.spanProfileIndices[profileIndex].femIndexLastLeft, dangerousCharCombsForULSinSLS,
                        dangerousLoadCasesForULSinSLS);
                }

                // Loading results are created once from the project data, not per profile.
                InputParams loc_checkInput = CreateInputParams(loc_data, criticalCombs);

                results.LoadingResults.Add(InputParamsFactory.Create(loc_checkInput, null));
                results.PurlinStability = loc_data.PurlinStability;

                // The "as" cast leaves FemResults null if the cache returns a different dictionary
                // type.
                results.FemResults = resultsCache.GetFemResults() as IDictionary<string, IFemResults>;

                results.Reactions.ReactionsLoadCase = resultsCache.GetReaction(typesOfLoadCase);

                // Runs only after all results have been read. On an exception this cleanup is
                // skipped and only Close in the finally block runs.
                inputParam.AnalysisModel?.Dispose();
                inputParam.AnalysisModel = null;
                inputParam.StructuralModel.AnalysisModelManagerData.RemoveAllDescriptors();
                inputParam.ProjectResultManager.DeleteAllResults();
            }
            finally
            {
                // Runs on success and on failure, with inputParam possibly null if the build step
                // never completed.
                Close(inputParam);
            }

            ticksStart.Stop();

            return results;
        }

        /// <summary>
        /// ULS, SLS and accidental combinations are joined in that order and filtered by the base
        /// controller as roof combinations against the project's load cases.
        /// </summary>
        public static IList<CombinationCritical> GetCriticalCombinations(CantileverData data)
        {
            List<Combination> combs = new List<Combination>();
            combs.AddRange(data.CombinationsAndLoadCases.CombinationsULS.Combinations);
            combs.AddRange(data.CombinationsAndLoadCases.CombinationsSLS.Combinations);
            combs.AddRange(data.CombinationsAndLoadCases.CombinationsAccidental.Combinations);

            return CalculationController.GetCriticalCombinations(
                data.CountryCode,
                CombinationStructure.Roof,
                combs,
                data.CombinationsAndLoadCases.LoadCases);
        }

        /// <summary>
        /// Chooses the check calculator from the purlin system. Spans are passed as given, and
        /// Calculate passes null.
        /// </summary>
        private static CantileverCalculatorBase CreateSameSpanProfilesController(CantileverData data, IList<VariableSpan> spans)
        {
            switch (data.PurlinSystem)
            {
                case TalvedexSystem.Butt:
                    {
                        return new CantileverPurlinCheck2(data, spans);
                    }
                case TalvedexSystem.Sleeved:
                    {
                        return new CantileverPurlinCheck(data, spans);
                    }
                case TalvedexSystem.Heb:
                    {
                        return new PurlinCantileverCheck(data, spans);
                    }
                case TalvedexSystem.Selsalix:
                    {
                        return new CantileverSpanChecks(data, spans);
                    }

                // Any purlin system without a calculator here fails the whole calculation.
                default:
                    {
                        throw new NotImplementedException();
                    }
            }
        }

        /// <summary>
        /// Keeps entries that have a ULS combination and returns those combinations; an entry whose
        /// ULS value is not a DangerousCombination becomes null in the list.
        /// </summary>
        private IList<DangerousCombination> CalculateControlStripDangerousCombs(IList<IDangerousCombinationUlsSls> dangerousCombinations)
        {
            return dangerousCombinations.Where(cf => cf.Uls != null).Select(cf => cf.Uls as DangerousCombination).ToList();
        }

        /// <summary>
        /// Same as above for the characteristic combination; the result is the second list handed
        /// to CacheResults.
        /// </summary>
        private IList<DangerousCombination> CalculateControlStripDeflectionDangerousCombs(
            IList<IDangerousCombinationUlsSls> dangerousCombinations)
        {
            return dangerousCombinations.Where(cf => cf.Char != null).Select(cf => cf.Char as DangerousCombination).ToList();
        }

        /// <summary>
        /// Builds check input from the cantilever data, centres and critical combinations; the
        /// remaining arguments are fixed values.
        /// </summary>
        private static InputParams CreateInputParams(CantileverData data, IList<CombinationCritical> criticalCombs)
        {
            InputParams thisCheckInput = InputParamsFactory.LoadDataFromProjectCantilever(
                    data,
                    data.Centres,
                    criticalCombs,
                    0d,
                    0d,
                    data.AtypicalContinuousElements,
                    0f,
                    false,
                    null);

            return thisCheckInput;
        }

        /// <summary>
        /// Returns the axial force only when the normal-force flag is set, otherwise 0, whatever
        /// NormalForce holds.
        /// </summary>
        public static double GetNed(CantileverData data)
        {
            if (data.IsNormalForce)
            {
                return data.NormalForce;
            }
            return 0;
        }

        /// <summary>
        /// Fills newDict with full-stiffness sections and, when the deflection stiffness setting is
        /// not Full, newDictReduced with sections of that stiffness, for members profileSpanIndex
        /// through spanEndMemberIndex. Dictionary.Add throws on a repeated element, so no element
        /// may be mapped twice across calls. Elements whose begin section name contains '+' use the
        /// two-name GetOrAddCrossSection overload.
        /// </summary>
        private static void SetupSectionProps(string profileType, CantileverData data,
            (IList<VariableSpan> profileSpan, int profileSpanIndex, int spanEndMemberIndex) purlinProperties, IStructuralModel structuralModel,
           ref IDictionary<IElement1D, ICrossSection> newDict, ref IDictionary<IElement1D, ICrossSection> newDictReduced)
        {
            CountryCode loc_selectedCountry = data.CountryCode;

            var nonReducedProps = StiffnessesType.Full;
            var reducedProps = data.CalculationSettings.StiffForDefl;

            // First throws if the model has no steel material.
            IMaterial loc_material =
                structuralModel.ContainerStorage.GetContainer<IMaterial>().First(s => s is IMatSteel);

            // Member indices from the tuple index this array, which follows the container's order.
            IMember1D[] members = structuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();

            // The first member of the range takes the tested profile on every element.
            foreach (var element in members[purlinProperties.profileSpanIndex].Elements1D)
            {
                bool artPresent = element.CrossSectionBegin.Name.Contains('+');

                ICrossSection loc_section1 = artPresent ? Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                    profileType, profileType, null, loc_material, nonReducedProps,
                    loc_selectedCountry) : Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                    profileType, null, loc_material, nonReducedProps,
                    loc_selectedCountry);

                newDict.Add(element, loc_section1);

                // Reduced sections are added only when the deflection setting differs from Full,
                // which keeps newDictReduced unused when the caller passed null.
                if (nonReducedProps != reducedProps)
                {
                    ICrossSection loc_section1Reduced = artPresent ? Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                       profileType, profileType, null, loc_material, reducedProps,
                       loc_selectedCountry) : Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                       profileType, null, loc_material, reducedProps,
                       loc_selectedCountry);

                    newDictReduced.Add(element, loc_section1Reduced);
                }
            }

            // data.Profile is the profile used from the third member of the range onward. The
            // second and third members blend it with the tested profile.
            string prof = data.Profile;

            IMember1D spanEndMember1 = members[purlinProperties.profileSpanIndex + 1];
            for (int i = 0; i < spanEndMember1.Elements1D.Count; i++)
            {
                IElement1D element = spanEndMember1.Elements1D[i];
                bool artPresent = element.CrossSectionBegin.Name.Contains('+');

                string profileName = profileType;
                // On the second member, element 0 stays the tested profile, while later '+'
                // elements pair the tested profile with data.Profile. Elements without '+' keep
                // the tested profile at every position.
                if (artPresent && i > 0)
                {
                    profileName = prof;
                }

                ICrossSection loc_section = artPresent
                    ? Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                        profileType, profileName, null, loc_material,
                        nonReducedProps, loc_selectedCountry)
                    : Purlins.StructuralModelBuilder.GetOrAddCrossSection(profileName, null, loc_material, nonReducedProps,
                        loc_selectedCountry);

                newDict.Add(element, loc_section);

                if (nonReducedProps != reducedProps)
                {
                    ICrossSection loc_sectionReduced = artPresent
                        ? Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                             profileType, profileName, null, loc_material,
                             reducedProps, loc_selectedCountry)
                        : Purlins.StructuralModelBuilder.GetOrAddCrossSection(profileName, null, loc_material,
                            reducedProps, loc_selectedCountry);

                    newDictReduced.Add(element, loc_sectionReduced);
                }
            }

            // A third member is processed only when the range spans more than two members. For
            // example, start 4 and end 5 give 5 - 4 + 1 = 2, so member 6 is skipped, while end 6
            // gives 3 and includes it.
            if (members.Length > 2 && purlinProperties.spanEndMemberIndex - purlinProperties.profileSpanIndex + 1 > 2)
            {
                IMember1D member = members[purlinProperties.profileSpanIndex + 2];

                for (int i = 0; i < member.Elements1D.Count; i++)
                {
                    IElement1D element = member.Elements1D[i];
                    bool artPresent = element.CrossSectionBegin.Name.Contains('+');

                    // On the third member, a '+' element at position 0 pairs data.Profile with the
                    // tested profile, the reverse order from the second member.
                    if (i == 0 && artPresent)
                    {
                        ICrossSection loc_section = Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                            prof, profileType, null,
                            loc_material, nonReducedProps, loc_selectedCountry);
                        newDict.Add(element, loc_section);

                        if (nonReducedProps != reducedProps)
                        {
                            ICrossSection loc_sectionReduced = Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                                prof, profileType, null,
                                loc_material, reducedProps, loc_selectedCountry);
                            newDictReduced.Add(element, loc_sectionReduced);
                        }
                    }
                    else
                    {
                        // Every other element of the third member already takes data.Profile
                        // alone, or paired with itself for '+' elements.
                        ICrossSection loc_section = artPresent
                            ? Purlins.StructuralModelBuilder.GetOrAddCrossSection(prof, prof, null, loc_material,
                                nonReducedProps, loc_selectedCountry)
                            : Purlins.StructuralModelBuilder.GetOrAddCrossSection(prof, null, loc_material, nonReducedProps,
                                loc_selectedCountry);
                        newDict.Add(element, loc_section);
                        if (nonReducedProps != reducedProps)
                        {
                            ICrossSection loc_sectionReduced = artPresent
                                ? Purlins.StructuralModelBuilder.GetOrAddCrossSection(prof, prof, null,
                                    loc_material, reducedProps, loc_selectedCountry)
                                : Purlins.StructuralModelBuilder.GetOrAddCrossSection(prof, null,
                                    loc_material, reducedProps, loc_selectedCountry);

                            newDictReduced.Add(element, loc_sectionReduced);
                        }
                    }
                }
            }

            // Members from profileSpanIndex + 3 up to and including spanEndMemberIndex
            // always get data.Profile. For example, start 4 and end 9 cover members 7, 8 and 9.
            if (purlinProperties.spanEndMemberIndex >= purlinProperties.profileSpanIndex + 3)
            {
                // The loop bound is inclusive, so spanEndMemberIndex itself is mapped.
                for (int j = purlinProperties.profileSpanIndex + 3; j <= purlinProperties.spanEndMemberIndex; j++)
                {
                    foreach (IElement1D element in members[j].Elements1D)
                    {
                        bool artPresent = element.CrossSectionBegin.Name.Contains('+');
                        ICrossSection loc_section = artPresent
                            ? Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                                prof,
                                prof, null, loc_material, nonReducedProps, loc_selectedCountry)
                            : Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                                prof, null, loc_material, nonReducedProps, loc_selectedCountry);
                        newDict.Add(element, loc_section);

                        if (nonReducedProps != reducedProps)
                        {
                            ICrossSection loc_sectionReduced = artPresent
                                ? Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                                    prof,
                                    prof, null, loc_material, reducedProps, loc_selectedCountry)
                                : Purlins.StructuralModelBuilder.GetOrAddCrossSection(
                                    prof, null, loc_material, reducedProps, loc_selectedCountry);
                            newDictReduced.Add(element, loc_sectionReduced);
                        }
                    }
                }
            }
        }
    }
}
