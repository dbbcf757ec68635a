/*
 * Reads internal forces, support reactions and deformations from the first solver result manager
 * for a continuous purlin model. It reshapes them into per-bay section results, support results,
 * deflections and per-load-case reaction sets. InitializeResults has to run first: it stores the
 * model, the bays and the input parameters, and it fills the three result providers that every
 * later query reads. GetResults then dispatches on data.System to one of three builders, which
 * sample members at fixed offsets through GetDeformations and through range scans in
 * CompareAndSwap, GetDeformationsDynamicMax and GetZeroMomentPosition. All of these queries write
 * into the shared arrForces field, and the cached combination list and profile cache persist until
 * ClearCache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.Services.Common;
using CI.StructModel;
using CI.StructModel.Loading;
using CI.StructModel.Structure;

using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;

using PurlinChecks;

using IModelItem = CI.DataModel.IModelItem;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Provides access to FEM results for bay load combinations
    /// </summary>
    public class SameSpanFemResultsService : IPurlinResultCache, IFemResultsService
    {
        #region Constants
        /// <summary>
        /// Offset that keeps member-end queries just inside the member, so results at a support are
        /// not read from a neighbouring element.
        /// </summary>
        private const double Epsilon = 1e-5;
        #endregion

        #region Private fields
        /// <summary>
        /// Passed to every ReadResultsFromSolver call in InitializeResults; it is taken from the
        /// structural model's analysis model manager each time InitializeResults runs.
        /// </summary>
        private IAnalysisModelDescriptor analysisModelDescriptor;
        /// <summary>
        /// The same-span input. It supplies the system used for dispatch, the combination flags and
        /// country code, the calculation settings for negative deflection, and the double-profile
        /// flags used by GetSWReaction.
        /// </summary>
        private SameSpanData data;
        /// <summary>
        /// Indexed in parallel with the member array: bays[i] supplies OverlapBeg and OverlapEnd
        /// for members[i]. So it needs an entry for every member index a builder reaches, up to
        /// index 7.
        /// </summary>
        private IList<VariableSpan> bays;
        /// <summary>
        /// The three settings objects are created once, on the first InitializeResults call, and
        /// reused afterwards. Only their selection lists are rebuilt on each initialisation.
        /// </summary>
        private IResultsSettings resultsSettingsDeformation;
        private IResultsSettings resultsSettingsForces;
        private IResultsSettings resultsSettingsReaction;
        /// <summary>
        /// Forces, deflection and reaction providers all come from the same first solver result
        /// manager. The forces provider also supplies the section count that the deformation scan
        /// uses.
        /// </summary>
        private IFemResultsProvider femResultsProviderForces;
        private IFemResultsProvider femResultsProviderDeflection;
        private IFemResultsProvider femResultsProviderReaction;
        /// <summary>
        /// Set by InitializeResults and read by every result and combination query. Until it is
        /// set, those queries have no model to read from.
        /// </summary>
        private IServiceInputParam serviceInputParam;
        /// <summary>
        /// Null means "not built yet". Both GetDangerousCombinations overloads fill it, and
        /// ClearCache resets it to null.
        /// </summary>
        private List<IDangerousCombinationUlsSls> _dangerousCombinations;
        /// <summary>
        /// Buffer shared by all result queries. Every GetResultsVal call replaces it through its
        /// out parameter.
        /// </summary>
        private float[] arrForces = new float[6];
        /// <summary>
        /// Profile-name keyed cache, filled only through SetFemResults and read by the profile
        /// overload of GetBaysDeformations.
        /// </summary>
        private readonly Dictionary<string, IFemResults> femResults = new Dictionary<string, IFemResults>();
        #endregion

        #region IFemResultsService Members
        /// <summary>
        /// Returns the cache dictionary itself rather than a copy, so a caller that keeps it sees
        /// later SetFemResults and ClearCache changes.
        /// </summary>
        public object GetFemResults()
        {
            return femResults;
        }

        /// <summary>
        /// Replaces the whole cache. Keys are profile names.
        /// </summary>
        public void SetFemResults(IDictionary<string, IFemResults> results)
        {
            // Clearing first means profiles missing from the new dictionary disappear. Because the
            // source keys are unique, each Add below meets an empty slot.
            femResults.Clear();
            foreach (var kvp in results)
            {
                femResults.Add(kvp.Key, kvp.Value);
            }
        }

        public bool HasDeformation(int indexOfCombinationCritical)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only the profile-keyed overload below is served; this index-only form throws
        /// NotSupportedException.
        /// </summary>
        public IFemCombiResults GetBaysDeformations(int indexOfCombinationCritical)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns null when the profile has not been cached.
        /// </summary>
        public IFemCombiResults GetBaysDeformations(string profile, int indexOfCombinationCritical)
        {
            // Looks up the profile and then indexes its Deformations by the critical combination
            // index, so the index must be valid for that profile's stored results.
            if (femResults.TryGetValue(profile, out var rdA) == true)
            {
                return rdA.Deformations[indexOfCombinationCritical];
            }

            return null;
        }

        public IFemCombiResults GetBaysForces(int indexOfCombinationCritical)
        {
            throw new NotSupportedException();
        }

        public IFemCombiResults GetBaysForces(string profile, LoadSituationType loadSituation)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Built once and cached until ClearCache. Later calls return the same list even if the
        /// model changes.
        /// </summary>
        public IList<IDangerousCombinationUlsSls> GetDangerousCombinations()
        {
            // A cached list wins even if the model's load cases have changed since it was built.
            if (_dangerousCombinations != null)
            {
                return _dangerousCombinations;
            }

            // The load cases are taken fresh from the model container only on the first call; they
            // are materialised into an array before being passed to the builder.
            var loadCases = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            var isFireResistance = data.FireResistanceData.IsFireResistance();
            // Accidental snow comes from a different flag depending on whether the extended input
            // is active.
            var snowLoadAc = (!data.IsExtendedInput && data.IsSnowLoadAc) || (data.IsExtendedInput && data.IsSnowLoadAcc_1);
            // The second accidental snow flag is passed through unchanged, whatever the
            // extended-input state.
            var snowLoadAcc_2 = data.IsSnowLoadAcc_2;

            // GetDeformationsUls and GetReactionsUls are passed as callbacks. The first yields the
            // roof provider's ULS combinations and the second its SLS combinations, each for a
            // given load situation.
            _dangerousCombinations = CombinationBuilder.CreateUlsSlsCombinations(
                loadCases, isFireResistance, snowLoadAc, snowLoadAcc_2, data.CountryCode, GetDeformationsUls, GetReactionsUls);
            return _dangerousCombinations;
        }

        /// <summary>
        /// Shares the cache with GetDangerousCombinations. Whichever of the two runs first decides
        /// the list that both return.
        /// </summary>
        public IList<IDangerousCombinationUlsSls> GetDangerousCombinationsNew(
            IList<CombinationCritical> combinationsCR,
            IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            if (_dangerousCombinations != null)
            {
                return _dangerousCombinations;
            }

            var loadCases = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            var isFireResistance = data.FireResistanceData.IsFireResistance();
            // Same selection as the other overload. For example, with IsExtendedInput false, only
            // IsSnowLoadAc counts and IsSnowLoadAcc_1 is ignored.
            var snowLoadAc =
                (data.IsExtendedInput == false && data.IsSnowLoadAc == true) ||
                (data.IsExtendedInput == true && data.IsSnowLoadAcc_1 == true);
            var snowLoadAcc_2 = data.IsSnowLoadAcc_2;

            // Unlike the other overload, this builds the list from the caller's critical
            // combinations and its load-case-to-type map instead of from the roof provider
            // callbacks.
            _dangerousCombinations = CombinationBuilder.CreateCriticalCombinations(
                    loadCases, isFireResistance, snowLoadAc, snowLoadAcc_2, data.CountryCode, combinationsCR, loadCaseSM_ToTypeLoadCaseMap);
            return _dangerousCombinations;
        }

        /// <summary>
        /// Dispatches on the purlin system. An unrecognised system returns null.
        /// </summary>
        public object GetResults(IDangerousCombinationUlsSls combination)
        {
            // Each branch returns a SpanResults typed as object. The three builders differ in how
            // many sections they take per bay and in which offsets they use.
            switch (this.data.System)
            {
                case TalvedexSystem.Butt:
                    return GetResultsZed(combination);
                case TalvedexSystem.Sleeved:
                    return GetResultsZedVariableOverlap(combination);
                case TalvedexSystem.Sigmatec:
                    return GetResultsSigmatec(combination);
            }
            return null;
        }

        public void InitializeResults(IServiceInputParam serviceInputParam, object model)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Stores the model and bays, then reloads forces, reactions and deformations from the
        /// first solver result manager for every member and support. It must run before any result
        /// query, because every query uses the providers and serviceInputParam set here.
        /// </summary>
        public void InitializeResults(IServiceInputParam serviceInputParam, SameSpanData model, IList<VariableSpan> bays)
        {
            // Stored before any solver read, because the builders and reaction methods read data,
            // bays and serviceInputParam later.
            this.data = model;
            this.bays = bays;
            this.serviceInputParam = serviceInputParam;

            // All three providers are taken from the first solver result manager, so results of
            // any other solver manager are not read here.
            var resultsManager = serviceInputParam.ProjectResultManager.GetFirstSolverResultManager();
            this.femResultsProviderForces = resultsManager.GetResultProvider(serviceInputParam, TypeResults.EUTInternalForces);
            this.femResultsProviderReaction = resultsManager.GetResultProvider(serviceInputParam, TypeResults.EUTReactions);
            this.femResultsProviderDeflection = resultsManager.GetResultProvider(serviceInputParam, TypeResults.EUTDeformations);

            this.analysisModelDescriptor = serviceInputParam.StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData;
            var structuralModel = serviceInputParam.StructuralModel;
            // This member container feeds both the forces selection and the deformation selection,
            // so both providers cover the same members.
            var container = structuralModel.ContainerStorage.GetContainer<IMember1D>();

            {
                if (this.resultsSettingsForces == null)
                {
                    this.resultsSettingsForces = new ResultsSettings() { ResultsSettingsGlobal = new ResultsSettingsGlobal() };
                    // Forces are requested in local member axes. The builders read component 4 as
                    // the moment and the reaction methods read component 2 as the shear of these
                    // local results.
                    this.resultsSettingsForces.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.Local;
                    this.resultsSettingsForces.TypeResults = TypeResults.EUTInternalForces;
                    this.resultsSettingsForces.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = InternalForcesSolverDimensional.Drilled;
                    this.resultsSettingsForces.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
                }

                // The selection is rebuilt on every initialisation so that members from an earlier
                // model do not remain selected.
                this.resultsSettingsForces.SelectionItemList.ClearUI(true);

                foreach (IMember1D member1D in container)
                {
                    this.resultsSettingsForces.SelectionItemList.AddItemToSelectionUI(member1D);
                }

                // Each provider is cleared and then refilled from the solver with the settings and
                // selection built just above it.
                this.femResultsProviderForces.ClearTemporaryResultsInProvider();
                this.femResultsProviderForces.ReadResultsFromSolver(this.resultsSettingsForces, this.analysisModelDescriptor);
            }

            {
                // Reaction settings are built once; they select point supports and, when present,
                // line support segments.
                if (this.resultsSettingsReaction == null)
                {
                    this.resultsSettingsReaction = new ResultsSettings() { ResultsSettingsGlobal = new ResultsSettingsGlobal() };
                    this.resultsSettingsReaction.TypeResults = TypeResults.EUTReactions;
                    this.resultsSettingsReaction.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
                }

                this.resultsSettingsReaction.SelectionItemList.ClearUI(true);

                // Every point support in the model is selected, so reactions are available for
                // each of them, and GetReaction and GetSWReaction can query any support.
                foreach (var pointSupport in serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>())
                {
                    this.resultsSettingsReaction.SelectionItemList.AddItemToSelectionUI(pointSupport);
                }

                // Line supports are optional in the model, so their container is only enumerated
                // when it exists.
                if (serviceInputParam.StructuralModel.ContainerStorage.TryGetContainer<ILineSupportSegment>(out var ls))
                {
                    foreach (var pointSupport in ls)
                    {
                        this.resultsSettingsReaction.SelectionItemList.AddItemToSelectionUI(pointSupport);
                    }
                }

                this.femResultsProviderReaction.ClearTemporaryResultsInProvider();
                // The reactions and deflections are read with the settings built just above them.
                this.femResultsProviderReaction.ReadResultsFromSolver(this.resultsSettingsReaction, this.analysisModelDescriptor);
            }

            {
                if (this.resultsSettingsDeformation == null)
                {
                    this.resultsSettingsDeformation = new ResultsSettings() { ResultsSettingsGlobal = new ResultsSettingsGlobal() };
                    // Deformations are requested with DeformationDirection.Zplus; the deflection
                    // code compares component 2 of these results.
                    this.resultsSettingsDeformation.ResultsSettingsGlobal.DeformationDirection = DeformationDirection.Zplus;
                    this.resultsSettingsDeformation.TypeResults = TypeResults.EUTDeformations;
                    this.resultsSettingsDeformation.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
                }

                // Cleared for the same reason as the forces selection, then filled with the same
                // members.
                this.resultsSettingsDeformation.SelectionItemList.ClearUI(true);

                foreach (var member1D in container)
                {
                    this.resultsSettingsDeformation.SelectionItemList.AddItemToSelectionUI(member1D);
                }

                this.femResultsProviderDeflection.ClearTemporaryResultsInProvider();
                this.femResultsProviderDeflection.ReadResultsFromSolver(this.resultsSettingsDeformation, this.analysisModelDescriptor);
            }
        }

        /// <summary>
        /// Drops the cached combinations and results. The solver providers and their settings are
        /// kept.
        /// </summary>
        public void ClearCache()
        {
            // The providers, settings, model and bays stay in place, so result queries still work
            // after this call without a new InitializeResults.
            this._dangerousCombinations = null;
            this.femResults.Clear();
        }
        #endregion

        #region Public Methods
        public void CacheResults(string profile, IList<DangerousCombination> dangerousCombinationsUls,
            IList<DangerousCombination> dangerousCombinationsSls)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Non-public methods

        #region SameSpan

        /// <summary>
        /// Builds results for the Zed system. Bay 0 is the end bay, bay 1 the first inner bay, and
        /// bay 2 collects the envelope of the repeated inner bays 2 to 5. At most eight members are
        /// read, and at least two members are required.
        /// </summary>
        private object GetResultsZed(IDangerousCombinationUlsSls combination)
        {
            // When only one of the ULS and characteristic combinations exists it stands in for the
            // other. Both are null only when the combination has neither.
            CombiDescription combiUls = null;
            // Worked cases: with Uls and no Char, both descriptions become the ULS one; with Char
            // and no Uls, both become the characteristic one.
            CombiDescription combiSls = null;
            if (combination.Uls != null)
            {
                combiUls = combination.Uls.CombiDescr;
            }
            if (combination.Char != null)
            {
                combiSls = combination.Char.CombiDescr;
            }
            else
            {
                combiSls = combiUls;
            }
            if (combiUls == null)
            {
                combiUls = combiSls;
            }

            // Members are taken in container order and paired by index with bays and result.Bays.
            // Members 0 and 1 are read unconditionally, which is why two members are required.
            IList<IMember1D> members = this.serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            var result = new SpanResults();

            {
                // Bay 0 gets three sections with Index 0, 1 and 2: the start, the interior extreme
                // from GetDeformationsMid, and the end.
                var member = members[0];
                // Sampling starts Epsilon into the member, so the start value is 1e-5 from the
                // support.
                double position = Epsilon;
                var bayDef = new BayResult();
                var forcesList = bayDef.Forces;
                var forces = new SectionResult();
                forces.Position = position;
                // The returned array is stored directly as the section's Values, without copying.
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.Profile = GetProfileName(member, position);
                // The end bay's support sections are excluded from the SP lateral-torsional check.
                // At the inner end of bay 1 this holds only when there is no overlap.
                forces.SuppressLtbSP = true;
                forces.Index = 0;
                forcesList.Add(forces);

                // Example: a member of length 6.0 gives an end sample position of 5.99999.
                double swPosition = GeomOperation.GetLength(member.Geometry) - Epsilon;

                // The search covers the whole member minus Epsilon at each end and works on
                // component End (4); its position, not the end position, becomes this section's
                // Position.
                var forcesMid = GetDeformationsMid(member, position, swPosition, combiUls, SectionIndex.End);
                var forcesMidSw = new SectionResult();
                forcesMidSw.Position = forcesMid.Item1;
                forcesMidSw.Values = forcesMid.Item2;
                forcesMidSw.Profile = GetProfileName(member, forcesMid.Item1);
                forcesMidSw.Index = 1;
                forcesList.Add(forcesMidSw);

                position = GeomOperation.GetLength(member.Geometry) - Epsilon;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.Profile = GetProfileName(member, position);
                forces.SuppressLtbSP = true;
                forces.Index = 2;
                forcesList.Add(forces);

                result.Bays.Add(bayDef);
            }

            {
                // Bay 1 is the only Zed bay whose bay data is read while building sections, and it
                // is used only for the end flag below.
                var member = members[1];
                var bay = this.bays[1];

                double position = Epsilon;
                var bayDef = new BayResult();
                var forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.Profile = GetProfileName(member, position);
                forces.Index = 0;
                bayDef.Forces.Add(forces);

                double endPosition = GeomOperation.GetLength(member.Geometry) - Epsilon;

                var forcesMid = GetDeformationsMid(member, position, endPosition, combiUls, SectionIndex.End);
                forces = new SectionResult();
                forces.Position = forcesMid.Item1;
                forces.Values = forcesMid.Item2;
                forces.Profile = GetProfileName(member, forcesMid.Item1);
                forces.Index = 1;
                bayDef.Forces.Add(forces);

                forces = new SectionResult();
                forces.Position = endPosition;
                forces.Values = this.GetDeformations(member, endPosition, combiUls);
                forces.Profile = GetProfileName(member, endPosition);
                // Example: OverlapEnd 0 sets the flag; OverlapEnd 0.5 leaves the end section
                // checked for SP lateral-torsional buckling.
                forces.SuppressLtbSP = bay.OverlapEnd == 0;
                forces.Index = 2;
                bayDef.Forces.Add(forces);

                result.Bays.Add(bayDef);
            }

            // Members 2 to 7 each get their own bay with the same three sections. With three
            // members this adds one bay; with ten members it stops after member 7, so at most
            // eight bays exist.
            for (int i = 2; i < Math.Min(members.Count, 8); i++)
            {
                var member = members[i];

                var bayDef = new BayResult();
                var forcesList = bayDef.Forces;

                double position = Epsilon;
                var forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.Profile = GetProfileName(member, position);
                forces.Index = 0;
                forcesList.Add(forces);

                // The full member length is used here; this system ignores overlaps when placing
                // span sections.
                double length = GeomOperation.GetLength(member.Geometry);

                var forcesMid = GetDeformationsMid(member, position, length - Epsilon, combiUls, SectionIndex.End);
                var forcesMidSw = new SectionResult();
                forcesMidSw.Position = forcesMid.Item1;
                forcesMidSw.Values = forcesMid.Item2;
                forcesMidSw.Profile = GetProfileName(member, forcesMid.Item1);
                forcesMidSw.Index = 1;
                forcesList.Add(forcesMidSw);

                position = length - Epsilon;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.Profile = GetProfileName(member, position);
                forces.Index = 2;
                forcesList.Add(forces);

                result.Bays.Add(bayDef);
            }

            // Envelopes members 3 to 5 into bay 2 by magnitude. This overwrites bay 2's stored
            // values in place, so they become absolute values.
            var innerBay = result.Bays.Count > 2 ? result.Bays[2] : null;
            // Runs only for members 3, 4 and 5. Example: with six or more members, bay 2's three
            // sections take the largest magnitudes of members 2 to 5; with four members only
            // member 3 is merged.
            for (int i = 3; i < Math.Min(members.Count, 6); i++)
            {
                var member = members[i];

                double position = Epsilon;
                float[] values = this.GetDeformations(member, position, combiUls);
                // RepeatedOverlap writes into the array already stored in bay 2's start section,
                // so that section's Values change in place.
                RepeatedOverlap(innerBay.Forces[0].Values, values);

                double length = GeomOperation.GetLength(member.Geometry);
                var forcesMid = GetDeformationsMid(member, position, length - Epsilon, combiUls, SectionIndex.End);
                // Only the values from the interior search are merged; the position stored for bay
                // 2's middle section stays that of member 2.
                RepeatedOverlap(innerBay.Forces[1].Values, forcesMid.Item2);

                position = length - Epsilon;
                values = this.GetDeformations(member, position, combiUls);
                RepeatedOverlap(innerBay.Forces[2].Values, values);
            }

            // Support results take the forces exactly at the member ends. Overlap values are read
            // at the overlap length back from the support, only when an overlap exists.
            var firstSupport = new VariableSpanFemResultsService.SupportResult();
            firstSupport.SupportInx = 0;
            // Support 0 lies between members 0 and 1. Its left side is read exactly at member 0's
            // length and its right side exactly at 0 on member 1, with no Epsilon offset.
            firstSupport.LeftForces = this.GetDeformations(members[0], GeomOperation.GetLength(members[0].Geometry), combiUls);
            firstSupport.RightForces = this.GetDeformations(members[1], 0, combiUls);
            result.Supports.Add(firstSupport);

            // Support 1 lies between members 1 and 2.
            var secondSupport = new VariableSpanFemResultsService.SupportResult();
            secondSupport.SupportInx = 1;
            secondSupport.LeftForces = this.GetDeformations(members[1], GeomOperation.GetLength(members[1].Geometry), combiUls);
            // With only two members there is no member to the right of support 1, so only its left
            // side is filled.
            if (members.Count > 2)
            {
                secondSupport.RightForces = this.GetDeformations(members[2], 0, combiUls);
                if (this.bays[1].OverlapEnd > 0)
                {
                    // Example: member length 6.0 and OverlapEnd 0.45 give an overlap reading at
                    // 5.55, measured back from the support.
                    secondSupport.OverlapLeftForces = this.GetDeformations(members[1], GeomOperation.GetLength(members[1].Geometry) - this.bays[1].OverlapEnd, combiUls);
                }
                if (this.bays[2].OverlapBeg > 0)
                {
                    // The right overlap is read at OverlapBeg from the start of member 2; example:
                    // OverlapBeg 0.45 reads at 0.45.
                    secondSupport.OverlapRighForces = this.GetDeformations(members[2], this.bays[2].OverlapBeg, combiUls);
                }
            }
            result.Supports.Add(secondSupport);

            // At most three supports are produced, for the end support and the first two inner
            // supports, whatever the member count.
            if (members.Count > 2)
            {
                var thirdSupport = new VariableSpanFemResultsService.SupportResult();
                thirdSupport.SupportInx = 2;
                thirdSupport.LeftForces = this.GetDeformations(members[2], GeomOperation.GetLength(members[2].Geometry), combiUls);
                if (this.bays[2].OverlapEnd > 0)
                {
                    thirdSupport.OverlapLeftForces = this.GetDeformations(members[2], GeomOperation.GetLength(members[2].Geometry) - this.bays[2].OverlapEnd, combiUls);
                }
                // The right side of support 2 needs a fourth member; with exactly three members
                // only its left values are set.
                if (members.Count > 3)
                {
                    thirdSupport.RightForces = this.GetDeformations(members[3], 0, combiUls);

                    if (this.bays[3].OverlapBeg > 0)
                    {
                        thirdSupport.OverlapRighForces = this.GetDeformations(members[3], this.bays[3].OverlapBeg, combiUls);
                    }
                }
                result.Supports.Add(thirdSupport);
            }

            // Deflections are added only when at least one of the ULS and characteristic
            // combinations existed, because combiSls otherwise stays null.
            if (combiSls != null)
            {
                // result.Bays holds Math.Min(members.Count, 8) bays at this point, so indexing it
                // with i stays aligned with members[i].
                for (int i = 0; i < Math.Min(8, members.Count); i++)
                {
                    var member = members[i];

                    var bayDef = result.Bays[i];
                    (double positionDefl, float[] valeus) = this.GetDeformationsDynamicMax(member, combiSls);

                    var defl = new SectionResult();
                    defl.Position = positionDefl;
                    defl.Values = valeus;
                    bayDef.Deflection = defl;
                }

                // The deflection of inner bay 2 is replaced by the largest one from bays 3 to 5,
                // compared by absolute Z value. The values are copied into bay 2's array.
                var bd = result.Bays.Count > 2 ? result.Bays[2] : null;
                // Bays 3 to 5 keep their own deflections; only bay 2's is overwritten when one of
                // them is larger.
                for (int i = 3; i < Math.Min(6, members.Count); i++)
                {
                    var otherBay = result.Bays[i];
                    if (Math.Abs(otherBay.Deflection.Values[2]) > Math.Abs(bd.Deflection.Values[2]))
                    {
                        // Copying into bay 2's own array, which GetDeformationsDynamicMax
                        // allocated, changes no other bay.
                        Array.Copy(otherBay.Deflection.Values, bd.Deflection.Values, otherBay.Deflection.Values.Length);
                        bd.Deflection.Position = otherBay.Deflection.Position;
                    }
                }
            }

            return result;
        }

        #endregion

        #region ZedVariableOverlap
        /// <summary>
        /// Merges a further repeated inner bay into the representative bay in place, keeping the
        /// larger magnitude of each of the six components. The result is always non-negative, so
        /// the sign of the envelope is lost.
        /// </summary>
        private static void RepeatedOverlap(float[] representativeForces, float[] repeatedForces)
        {
            // Example: representative {−3, 2, …} and repeated {1, −5, …} become {3, 5, …}. Exactly
            // six components are processed, so both arrays need at least six entries.
            for (int i = 0; i < 6; i++)
            {
                representativeForces[i] = Math.Max(Math.Abs(representativeForces[i]), Math.Abs(repeatedForces[i]));
            }
        }

        /// <summary>
        /// Builds results for the Zed variable-overlap system. Members come in pairs: the even
        /// member ends in an overlap and the odd member starts with one. Each pass of the loop
        /// handles two members, so an odd member count reads past the end of members and bays.
        /// </summary>
        private object GetResultsZedVariableOverlap(IDangerousCombinationUlsSls combination)
        {
            // The combination fallback is the same as in the Zed builder: the present description
            // stands in for the missing one.
            CombiDescription combiUls = null;
            CombiDescription combiSls = null;
            if (combination.Uls != null)
            {
                combiUls = combination.Uls.CombiDescr;
            }
            if (combination.Char != null)
            {
                combiSls = combination.Char.CombiDescr;
            }
            else
            {
                combiSls = combiUls;
            }
            if (combiUls == null)
            {
                combiUls = combiSls;
            }

            IList<IMember1D> members = this.serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            var result = new SpanResults();

            int i = 0;
            // The counter advances twice per pass. Example: with eight members, passes start at 0,
            // 2, 4 and 6, and each pass adds two bays.
            while (i < Math.Min(members.Count, 8))
            {
                var member = members[i];
                // The even member's bay supplies OverlapEnd, which moves the end of its span part
                // back from the support.
                var bay = this.bays[i];
                var bayDef = new BayResult();

                double position = Epsilon;
                var forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                // The start section is flagged as a support section with lateral-torsional
                // buckling suppressed, unlike the span section that follows.
                forces.SuppressLtb = true;
                forces.IsSupportSection = true;
                forces.Profile = GetProfileName(member, position);
                forces.Index = 0;
                bayDef.Forces.Add(forces);

                position = Epsilon;
                double length = GeomOperation.GetLength(member.Geometry);
                // The span check runs up to the start of the overlap, not to the support.
                double endPosition = length - bay.OverlapEnd - Epsilon;
                // Example: length 6.0 and OverlapEnd 0.5 give a search range from 0.00001 to
                // 5.49999.
                var forcesMid = GetDeformationsMid(member, position, endPosition, combiUls, SectionIndex.End);
                forces = new SectionResult();
                forces.Position = forcesMid.Item1;
                forces.Values = forcesMid.Item2;
                forces.SuppressLtb = false;
                forces.IsSupportSection = false;
                forces.Profile = GetProfileName(member, forcesMid.Item1);
                forces.Index = 1;
                bayDef.Forces.Add(forces);

                // Searched over the same range as the middle section; Item2[4] is the largest
                // moment component there.
                var forcesMax = GetDeformationsMax(member, position, endPosition, combiUls, SectionIndex.End);
                // The negative-deflection data combines the span maximum moment with the support
                // moments at both member ends.
                bayDef.NegativeDeflection = new NegativeDeflectionInfo(this.data.CalculationSettings.NegativeDeflectionMomentRatioSS, this.data.CalculationSettings.ZeroMomentLimitPositionSS)
                {
                    ZeroMomentPositions = GetZeroMomentPosition(member, combiUls),
                    BayLength = length,
                    Med = forcesMax.Item2[4],
                    MedSupp = this.GetDeformations(member, 0, combiUls)[4],
                    MedSupp2 = this.GetDeformations(member, GeomOperation.GetLength(members[i].Geometry), combiUls)[4]
                };

                // The section at the start of the end overlap, suppressed for LTB but not flagged
                // as a support section.
                position = length - bay.OverlapEnd - Epsilon;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = false;
                forces.Profile = GetProfileName(member, position);
                forces.Index = 2;
                bayDef.Forces.Add(forces);

                // A section 0.1 before the member end stands for the support section. The next
                // member starts its support section at 0.10001, just past that same offset.
                position = length - Epsilon - 0.1;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = true;
                forces.Profile = GetProfileName(member, position);
                forces.Index = 3;
                bayDef.Forces.Add(forces);

                // The counter moves to the odd member inside the pass, so the member and bay now
                // refer to the member that starts with an overlap.
                i++;
                member = members[i];
                bay = this.bays[i];
                // The even member's bay is added only now, after all four of its sections are
                // built, which keeps result.Bays in member order.
                result.Bays.Add(bayDef);

                bayDef = new BayResult();
                // Starts just past the 0.1 offset used by the previous member's last section.
                position = 0.10001;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = true;
                forces.Profile = GetProfileName(member, position);
                forces.Index = 0;
                bayDef.Forces.Add(forces);

                // The odd member's span part begins after its start overlap. Example: OverlapBeg
                // 0.5 gives 0.50001.
                position = Epsilon + bay.OverlapBeg;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = false;
                forces.Profile = GetProfileName(member, position);
                forces.Index = 1;
                bayDef.Forces.Add(forces);

                length = GeomOperation.GetLength(member.Geometry);
                endPosition = length - bay.OverlapEnd - Epsilon;
                // The interior search runs between the two overlaps of the odd member, from the
                // start of the span part to length minus OverlapEnd minus Epsilon.
                forcesMid = GetDeformationsMid(member, position, endPosition, combiUls, SectionIndex.End);
                forces = new SectionResult();
                forces.Position = forcesMid.Item1;
                forces.Values = forcesMid.Item2;
                forces.SuppressLtb = false;
                forces.IsSupportSection = false;
                forces.Profile = GetProfileName(member, forcesMid.Item1);
                forces.Index = 2;
                bayDef.Forces.Add(forces);

                // The odd member's last section is its end support section, at Epsilon before the
                // member end, not 0.1 before it.
                position = length - Epsilon;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = true;
                forces.Profile = GetProfileName(member, position);
                forces.Index = 3;
                bayDef.Forces.Add(forces);

                position = Epsilon + bay.OverlapBeg;
                // Recomputes the start of the odd member's span part and searches the same range
                // as its middle section.
                forcesMax = GetDeformationsMax(member, position, endPosition, combiUls, SectionIndex.End);
                bayDef.NegativeDeflection = new NegativeDeflectionInfo(this.data.CalculationSettings.NegativeDeflectionMomentRatioSS, this.data.CalculationSettings.ZeroMomentLimitPositionSS)
                {
                    ZeroMomentPositions = GetZeroMomentPosition(member, combiUls),
                    BayLength = length,
                    Med = forcesMax.Item2[4],
                    MedSupp = this.GetDeformations(member, 0, combiUls)[4],
                    MedSupp2 = this.GetDeformations(member, GeomOperation.GetLength(members[i].Geometry), combiUls)[4]
                };
                // The odd member's bay is added and the counter advanced, so the next pass starts
                // at the next even member.
                result.Bays.Add(bayDef);
                i++;
            }

            // Supports are built exactly as in the Zed builder, using the same members and bay
            // overlaps.
            var firstSupport = new VariableSpanFemResultsService.SupportResult();
            firstSupport.SupportInx = 0;
            firstSupport.LeftForces = this.GetDeformations(members[0], GeomOperation.GetLength(members[0].Geometry), combiUls);
            firstSupport.RightForces = this.GetDeformations(members[1], 0, combiUls);
            result.Supports.Add(firstSupport);

            var secondSupport = new VariableSpanFemResultsService.SupportResult();
            secondSupport.SupportInx = 1;
            secondSupport.LeftForces = this.GetDeformations(members[1], GeomOperation.GetLength(members[1].Geometry), combiUls);
            if (members.Count > 2)
            {
                secondSupport.RightForces = this.GetDeformations(members[2], 0, combiUls);
                if (this.bays[1].OverlapEnd > 0)
                {
                    secondSupport.OverlapLeftForces = this.GetDeformations(members[1], GeomOperation.GetLength(members[1].Geometry) - this.bays[1].OverlapEnd, combiUls);
                }
                if (this.bays[2].OverlapBeg > 0)
                {
                    secondSupport.OverlapRighForces = this.GetDeformations(members[2], this.bays[2].OverlapBeg, combiUls);
                }
            }
            result.Supports.Add(secondSupport);

            if (members.Count > 2)
            {
                var thirdSupport = new VariableSpanFemResultsService.SupportResult();
                thirdSupport.SupportInx = 2;
                thirdSupport.LeftForces = this.GetDeformations(members[2], GeomOperation.GetLength(members[2].Geometry), combiUls);
                if (this.bays[2].OverlapEnd > 0)
                {
                    thirdSupport.OverlapLeftForces = this.GetDeformations(members[2], GeomOperation.GetLength(members[2].Geometry) - this.bays[2].OverlapEnd, combiUls);
                }
                if (members.Count > 3)
                {
                    thirdSupport.RightForces = this.GetDeformations(members[3], 0, combiUls);

                    if (this.bays[3].OverlapBeg > 0)
                    {
                        thirdSupport.OverlapRighForces = this.GetDeformations(members[3], this.bays[3].OverlapBeg, combiUls);
                    }
                }
                result.Supports.Add(thirdSupport);
            }

            // No envelope over bays 3 to 5 follows here, so each bay keeps its own deflection.
            if (combiSls != null)
            {
                // The bounds match the bays built above when the member count is even: one
                // deflection per member for up to eight members.
                for (int j = 0; j < Math.Min(8, members.Count); j++)
                {
                    var member = members[j];

                    var bayDef = result.Bays[j];
                    (double positionDefl, float[] valeus) = this.GetDeformationsDynamicMax(member, combiSls);

                    var defl = new SectionResult();
                    defl.Position = positionDefl;
                    defl.Values = valeus;
                    bayDef.Deflection = defl;
                }
            }

            return result;
        }

        #endregion

        #region Sigmatec

        /// <summary>
        /// Builds results for the Sigmatec system. The end bay has four sections and the inner bays
        /// five, including the two support sections 0.1 from each end. Bay 2 is again the envelope
        /// of the repeated bays 3 to 5.
        /// </summary>
        private object GetResultsSigmatec(IDangerousCombinationUlsSls combination)
        {
            // The same combination fallback as the other two builders.
            CombiDescription combiUls = null;
            CombiDescription combiSls = null;
            if (combination.Uls != null)
            {
                combiUls = combination.Uls.CombiDescr;
            }
            if (combination.Char != null)
            {
                combiSls = combination.Char.CombiDescr;
            }
            else
            {
                combiSls = combiUls;
            }
            if (combiUls == null)
            {
                combiUls = combiSls;
            }

            IList<IMember1D> members = this.serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            var result = new SpanResults();

            {
                // Bay 0's end overlap shortens its span part. Its support section sits 0.1 before
                // the member end.
                var member = members[0];
                var bay = this.bays[0];
                double position = Epsilon;
                var bayDef = new BayResult();
                var forcesList = bayDef.Forces;

                var forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = true;
                forces.Profile = GetProfileName(member, position);
                // Both LTB flags are set on the end bay's start section, which marks it as a
                // support section.
                forces.SuppressLtbSP = true;
                forces.Index = 0;
                forcesList.Add(forces);

                double end = GeomOperation.GetLength(member.Geometry);
                // Example: length 6.0 and OverlapEnd 0.4 give an end position of 5.59999.
                double endPosition = end - bay.OverlapEnd - Epsilon;

                var forcesMid = GetDeformationsMid(member, position, endPosition, combiUls, SectionIndex.End);
                var forcesMidSw = new SectionResult();
                forcesMidSw.Position = forcesMid.Item1;
                forcesMidSw.Values = forcesMid.Item2;
                forcesMidSw.SuppressLtb = false;
                forcesMidSw.IsSupportSection = false;
                forcesMidSw.Profile = GetProfileName(member, forcesMid.Item1);
                forcesMidSw.Index = 1;
                forcesList.Add(forcesMidSw);

                position = end - bay.OverlapEnd - Epsilon;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.Profile = GetProfileName(member, position);
                forces.SuppressLtb = true;
                forces.IsSupportSection = false;
                forces.SuppressLtbSP = true;
                forces.Index = 2;
                forcesList.Add(forces);

                // The maximum moment is searched between the start offset and the beginning of the
                // end overlap, the same range as the middle section.
                var forcesMax = GetDeformationsMax(member, Epsilon, endPosition, combiUls, SectionIndex.End);
                bayDef.NegativeDeflection = new NegativeDeflectionInfo(this.data.CalculationSettings.NegativeDeflectionMomentRatioSS, this.data.CalculationSettings.ZeroMomentLimitPositionSS)
                {
                    ZeroMomentPositions = GetZeroMomentPosition(member, combiUls),
                    BayLength = end,
                    Med = forcesMax.Item2[4],
                    MedSupp = this.GetDeformations(member, 0, combiUls)[4],
                    MedSupp2 = this.GetDeformations(member, end, combiUls)[4]
                };

                // This support section is exactly 0.1 before the end, without the extra Epsilon
                // that the inner bays subtract.
                position = GeomOperation.GetLength(member.Geometry) - 0.1;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.Profile = GetProfileName(member, position);
                forces.SuppressLtb = true;
                forces.IsSupportSection = true;
                forces.SuppressLtbSP = true;
                // This index repeats 2 rather than 3, so bay 0 carries two sections with Index 2.
                forces.Index = 2;
                forcesList.Add(forces);

                result.Bays.Add(bayDef);
            }

            {
                var member = members[1];
                var bay = this.bays[1];

                // The start is kept at least 0.1 into the member, so a zero or short overlap does
                // not land on the support section.
                double startPosition = Math.Max(bay.OverlapBeg + Epsilon, 0.1);
                var bayDef = new BayResult();
                var forces = new SectionResult();
                forces.Position = startPosition;
                forces.Values = this.GetDeformations(member, startPosition, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = false;
                forces.Profile = GetProfileName(member, startPosition);
                forces.Index = 0;
                bayDef.Forces.Add(forces);

                double end = GeomOperation.GetLength(member.Geometry);
                double endPosition = end - bay.OverlapEnd - Epsilon;
                var forcesMid = GetDeformationsMid(member, startPosition, endPosition, combiUls, SectionIndex.End);
                forces = new SectionResult();
                forces.Position = forcesMid.Item1;
                forces.Values = forcesMid.Item2;
                forces.SuppressLtb = false;
                forces.IsSupportSection = false;
                forces.Profile = GetProfileName(member, forcesMid.Item1);
                forces.Index = 1;
                bayDef.Forces.Add(forces);

                forces = new SectionResult();
                forces.Position = endPosition;
                forces.Values = this.GetDeformations(member, endPosition, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = false;
                forces.Profile = GetProfileName(member, endPosition);
                // As in the Zed builder, only a bay without an end overlap suppresses the SP check
                // at its end section.
                forces.SuppressLtbSP = bay.OverlapEnd == 0;
                forces.Index = 2;
                bayDef.Forces.Add(forces);

                // Same range as the middle section: from the overlap-adjusted start to the start
                // of the end overlap.
                var forcesMax = GetDeformationsMax(member, startPosition, endPosition, combiUls, SectionIndex.End);
                bayDef.NegativeDeflection = new NegativeDeflectionInfo(this.data.CalculationSettings.NegativeDeflectionMomentRatioSS, this.data.CalculationSettings.ZeroMomentLimitPositionSS)
                {
                    ZeroMomentPositions = GetZeroMomentPosition(member, combiUls),
                    BayLength = end,
                    Med = forcesMax.Item2[4],
                    MedSupp = this.GetDeformations(member, 0, combiUls)[4],
                    MedSupp2 = this.GetDeformations(member, end, combiUls)[4]
                };

                // Bay 1's support section at 0.1 before the member end, with Index 3 as the last
                // of its four sections.
                double position = GeomOperation.GetLength(member.Geometry) - 0.1;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.Profile = GetProfileName(member, position);
                forces.SuppressLtb = true;
                forces.IsSupportSection = true;
                forces.SuppressLtbSP = true;
                forces.Index = 3;
                bayDef.Forces.Add(forces);

                result.Bays.Add(bayDef);
            }

            // Inner bays 2 to 7 each get five sections, with Index 0 to 4.
            for (int i = 2; i < Math.Min(members.Count, 8); i++)
            {
                var member = members[i];
                var bay = this.bays[i];

                var bayDef = new BayResult();
                var forcesList = bayDef.Forces;

                // The start support section sits just past 0.1, matching the 0.1 offset of the
                // previous member's last section.
                double position = 0.10001;
                var forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = true;
                forces.Profile = GetProfileName(member, position);
                forces.Index = 0;
                forcesList.Add(forces);

                // The second section marks the end of the start overlap. Example: OverlapBeg 0.5
                // gives 0.50001.
                position = bay.OverlapBeg + Epsilon;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = false;
                forces.Profile = GetProfileName(member, position);
                forces.Index = 1;
                forcesList.Add(forces);

                double end = GeomOperation.GetLength(member.Geometry);
                double endPosition = end - bay.OverlapEnd - Epsilon;

                // The interior extreme is searched between the end of the start overlap and the
                // start of the end overlap.
                var forcesMid = GetDeformationsMid(member, position, endPosition, combiUls, SectionIndex.End);
                var forcesMidSw = new SectionResult();
                forcesMidSw.Position = forcesMid.Item1;
                forcesMidSw.Values = forcesMid.Item2;
                forcesMidSw.SuppressLtb = false;
                forcesMidSw.IsSupportSection = false;
                forcesMidSw.Profile = GetProfileName(member, forcesMid.Item1);
                forcesMidSw.Index = 2;
                forcesList.Add(forcesMidSw);

                // The last span section is measured back from the end by OverlapBeg, not
                // OverlapEnd, so it assumes the overlaps at both ends are equal.
                position = end - bay.OverlapBeg - Epsilon;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = false;
                forces.Profile = GetProfileName(member, position);
                forces.Index = 3;
                forcesList.Add(forces);

                // The end support section is 0.1 plus Epsilon before the member end.
                position = end - Epsilon - 0.1;
                forces = new SectionResult();
                forces.Position = position;
                forces.Values = this.GetDeformations(member, position, combiUls);
                forces.SuppressLtb = true;
                forces.IsSupportSection = true;
                forces.Profile = GetProfileName(member, position);
                forces.Index = 4;
                forcesList.Add(forces);

                position = bay.OverlapBeg + Epsilon;
                endPosition = end - bay.OverlapEnd - Epsilon;
                // Searches the same range as the middle section; the position and endPosition
                // values are recomputed to the same numbers.
                var forcesMax = GetDeformationsMax(member, position, endPosition, combiUls, SectionIndex.End);
                bayDef.NegativeDeflection = new NegativeDeflectionInfo(this.data.CalculationSettings.NegativeDeflectionMomentRatioSS, this.data.CalculationSettings.ZeroMomentLimitPositionSS)
                {
                    ZeroMomentPositions = GetZeroMomentPosition(member, combiUls),
                    BayLength = end,
                    Med = forcesMax.Item2[4],
                    MedSupp = this.GetDeformations(member, 0, combiUls)[4],
                    MedSupp2 = this.GetDeformations(member, end, combiUls)[4]
                };

                result.Bays.Add(bayDef);
            }

            var innerBay = result.Bays.Count > 2 ? result.Bays[2] : null;
            // Each of the five sections of bay 2 is merged with the matching section of members 3
            // to 5, so section indices 0 to 4 must stay aligned with the builder loop above.
            for (int i = 3; i < Math.Min(members.Count, 6); i++)
            {
                var member = members[i];
                var bay = this.bays[i];

                double position = 0.10001;
                float[] values = this.GetDeformations(member, position, combiUls);
                RepeatedOverlap(innerBay.Forces[0].Values, values);

                // Uses the same offsets as the builder loop, so each merge compares values at
                // matching positions.
                position = bay.OverlapBeg + Epsilon;
                values = this.GetDeformations(member, position, combiUls);
                RepeatedOverlap(innerBay.Forces[1].Values, values);

                double end = GeomOperation.GetLength(member.Geometry);
                double endPosition = end - bay.OverlapEnd - Epsilon;
                var forcesMid = GetDeformationsMid(member, position, endPosition, combiUls, SectionIndex.End);
                RepeatedOverlap(innerBay.Forces[2].Values, forcesMid.Item2);

                // Measured back by OverlapBeg exactly as in the builder loop, so it lines up with
                // bay 2's section Index 3.
                position = end - bay.OverlapBeg - Epsilon;
                values = this.GetDeformations(member, position, combiUls);
                RepeatedOverlap(innerBay.Forces[3].Values, values);

                position = end - Epsilon - 0.1;
                values = this.GetDeformations(member, position, combiUls);
                RepeatedOverlap(innerBay.Forces[4].Values, values);
            }

            // Supports follow the same three-support pattern as the other builders.
            var firstSupport = new VariableSpanFemResultsService.SupportResult();
            firstSupport.SupportInx = 0;
            firstSupport.LeftForces = this.GetDeformations(members[0], GeomOperation.GetLength(members[0].Geometry), combiUls);
            firstSupport.RightForces = this.GetDeformations(members[1], 0, combiUls);
            result.Supports.Add(firstSupport);

            var secondSupport = new VariableSpanFemResultsService.SupportResult();
            secondSupport.SupportInx = 1;
            secondSupport.LeftForces = this.GetDeformations(members[1], GeomOperation.GetLength(members[1].Geometry), combiUls);

            if (members.Count > 2)
            {
                secondSupport.RightForces = this.GetDeformations(members[2], 0, combiUls);
                if (this.bays[1].OverlapEnd > 0)
                {
                    secondSupport.OverlapLeftForces = this.GetDeformations(members[1], GeomOperation.GetLength(members[1].Geometry) - this.bays[1].OverlapEnd, combiUls);
                }
                if (this.bays[2].OverlapBeg > 0)
                {
                    secondSupport.OverlapRighForces = this.GetDeformations(members[2], this.bays[2].OverlapBeg, combiUls);
                }
            }
            result.Supports.Add(secondSupport);

            if (members.Count > 2)
            {
                var thirdSupport = new VariableSpanFemResultsService.SupportResult();
                thirdSupport.SupportInx = 2;
                thirdSupport.LeftForces = this.GetDeformations(members[2], GeomOperation.GetLength(members[2].Geometry), combiUls);
                if (this.bays[2].OverlapEnd > 0)
                {
                    thirdSupport.OverlapLeftForces = this.GetDeformations(members[2], GeomOperation.GetLength(members[2].Geometry) - this.bays[2].OverlapEnd, combiUls);
                }
                if (members.Count > 3)
                {
                    thirdSupport.RightForces = this.GetDeformations(members[3], 0, combiUls);

                    if (this.bays[3].OverlapBeg > 0)
                    {
                        thirdSupport.OverlapRighForces = this.GetDeformations(members[3], this.bays[3].OverlapBeg, combiUls);
                    }
                }
                result.Supports.Add(thirdSupport);
            }

            if (combiSls != null)
            {
                // Deflections are taken for at most six bays here, unlike eight for forces.
                for (int i = 0; i < Math.Min(6, members.Count); i++)
                {
                    var member = members[i];
                    var bayDef = result.Bays[i];
                    (var defl, var valeus) = this.GetDeformationsDynamicMax(member, combiSls);

                    var bayDefl = new SectionResult();
                    bayDefl.Position = defl;
                    bayDefl.Values = valeus;
                    bayDef.Deflection = bayDefl;
                }

                // The bay 2 envelope uses absolute Z like the Zed builder; the loop bound of six
                // keeps it within the bays that received a deflection.
                var bd = result.Bays.Count > 2 ? result.Bays[2] : null;
                for (int i = 3; i < Math.Min(6, members.Count); i++)
                {
                    var otherBay = result.Bays[i];
                    if (Math.Abs(otherBay.Deflection.Values[2]) > Math.Abs(bd.Deflection.Values[2]))
                    {
                        Array.Copy(otherBay.Deflection.Values, bd.Deflection.Values, otherBay.Deflection.Values.Length);
                        bd.Deflection.Position = otherBay.Deflection.Position;
                    }
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Builds the reactions from self-weight alone for the bays begMember to endMember, with
        /// the self-weight load case at factor 1. For Zed they are derived from the shear (index 2)
        /// at the member ends: start positive, end negated. They are doubled for double profiles;
        /// members past 2 use the setting of bay 2. At most members 0 to 5 are used.
        /// </summary>
        public ModelSWReaction3D GetSWReaction(SameSpanData data, int begMember, int endMember, int modelID)
        {
            // Node ids in this set are either 1-based counters (Butt and Sleeved) or support ids
            // (Sigmatec).
            ModelSWReaction3D modelReaction = new ModelSWReaction3D() { ModelId = modelID };
            IList<IMember1D> members = this.serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            var loadCases = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            // A combination holding only the self-weight case at factor 1, so results reflect
            // self-weight alone.
            CombiDescription combi = new CombiDescription();

            // When no self-weight load case exists, the combination is built with a null load
            // case.
            ILoadCase loadCaseSelfWeight = loadCases.FirstOrDefault(x => x.IsSelfWeight);
            combi.CombiRule.Add(new CombiCoefficient(1f, 0, loadCaseSelfWeight));

            // The point supports are used only by the Sleeved and Sigmatec branches.
            IList<IPointSupportNode> pointSupports = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();

            if (data.System == TalvedexSystem.Butt)
            {
                // The upper bound is capped at member 5 whatever endMember is.
                for (int i = begMember; i <= Math.Min(endMember, 5); i++)
                {
                    // The section count gives the index of the last result section, used for the
                    // end shear.
                    int numSections = this.femResultsProviderForces.GetNumSection(members[i]);

                    IIdentSection identSectionBeg = null;
                    // Result section 0 is the member start, where the shear is read directly
                    // rather than interpolated.
                    FEMIdent idBeg = new FEMIdent(true, 0);
                    this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, members[i], idBeg, ref identSectionBeg);
                    this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, members[i], idBeg, 0, ref combi, out this.arrForces);
                    // Example: the first member gives nodes named "1" and "2", the next member "3"
                    // and "4", because each id is the current count plus 1.
                    var reactionBeg = new Reaction3D() { Rz = this.arrForces[2], NodeId = modelReaction.NodeReaction3D.Count + 1, NodeName = (modelReaction.NodeReaction3D.Count + 1).ToString() };

                    Reaction3D reaction = reactionBeg;
                    // Example: member 4 uses ExtendedData[2].DoubleProfile, while members 0 to 2
                    // use their own entries.
                    if (i > 2)
                    {
                        if (data.ExtendedData[2].DoubleProfile)
                        {
                            reaction.Rz *= 2;
                        }
                    }
                    else if (data.ExtendedData[i].DoubleProfile)
                    {
                        reaction.Rz *= 2;
                    }
                    modelReaction.NodeReaction3D.Add(reaction);

                    IIdentSection identSectionEnd = null;
                    // The last result section, at index numSections − 1, is the member end.
                    FEMIdent idEnd = new FEMIdent(true, numSections - 1);
                    this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, members[i], idEnd, ref identSectionEnd);
                    this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, members[i], idEnd, 0, ref combi, out this.arrForces);
                    // The end shear is negated so that it enters with the same sign convention as
                    // the start shear.
                    var reactionEnd = new Reaction3D() { Rz = -this.arrForces[2], NodeId = modelReaction.NodeReaction3D.Count + 1, NodeName = (modelReaction.NodeReaction3D.Count + 1).ToString() };
                    var reactionEndTmp = reactionEnd;
                    if (i > 2)
                    {
                        if (data.ExtendedData[2].DoubleProfile)
                        {
                            reactionEndTmp.Rz *= 2;
                        }
                    }
                    else if (data.ExtendedData[i].DoubleProfile)
                    {
                        reactionEndTmp.Rz *= 2;
                    }

                    modelReaction.NodeReaction3D.Add(reactionEndTmp);
                }
            }

            if (data.System == TalvedexSystem.Sleeved)
            {
                // This ident and its section index 0 are reused for every support query in the
                // loop.
                IIdentSection identSection = null;
                FEMIdent id = new FEMIdent(true, 0);

                for (int i = begMember; i <= Math.Min(endMember, 5); i++)
                {
                    // For the variable-overlap system, even members give the start shear and then
                    // the support reaction under their first element's end node. Odd members give
                    // only the end shear.
                    if (i == 0 || i == 2 || i == 4 || i == 6)
                    {
                        IIdentSection identSectionBeg = null;
                        FEMIdent idBeg = new FEMIdent(true, 0);
                        this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, members[i], idBeg, ref identSectionBeg);
                        this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, members[i], idBeg, 0, ref combi, out this.arrForces);
                        var reaction = new Reaction3D() { Rz = this.arrForces[2], NodeId = modelReaction.NodeReaction3D.Count + 1, NodeName = (modelReaction.NodeReaction3D.Count + 1).ToString() };
                        modelReaction.NodeReaction3D.Add(reaction);
                        // The support is found by point equality with the end point of the
                        // member's first element, so that point must coincide with a support node.
                        var psn = pointSupports.FirstOrDefault(x => x.GeoPoint == members[i].Elements1D[0].LineSegment.EndPoint);

                        this.femResultsProviderReaction.GetDx(TypeResults.EUTReactions, psn, id, ref identSection);
                        // The reaction is read at the position of section 0 of the support, not by
                        // section index.
                        this.femResultsProviderReaction.GetResultsVal(TypeResults.EUTReactions, psn, FEMIdent.NotUseInx, identSection.GetDx(), ref combi, out var arrayReaction);

                        reaction = new Reaction3D() { Rz = arrayReaction[2], NodeId = modelReaction.NodeReaction3D.Count + 1, NodeName = (modelReaction.NodeReaction3D.Count + 1).ToString() };
                        modelReaction.NodeReaction3D.Add(reaction);
                    }
                    if (i == 1 || i == 3 || i == 5 || i == 7)
                    {
                        IIdentSection identSectionEnd = null;
                        FEMIdent idEnd = new FEMIdent(true, 0);
                        this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, members[i], idEnd, ref identSectionEnd);

                        // The second GetDx call, at the last section index, is the one whose
                        // section the forces query reads.
                        var sectionCount = this.femResultsProviderForces.GetNumSection(members[i]);
                        idEnd = new FEMIdent(true, sectionCount - 1);
                        this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, members[i], idEnd, ref identSectionEnd);

                        this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, members[i], idEnd, 0, ref combi, out this.arrForces);
                        var reaction = new Reaction3D() { Rz = -this.arrForces[2], NodeId = modelReaction.NodeReaction3D.Count + 1, NodeName = (modelReaction.NodeReaction3D.Count + 1).ToString() };
                        modelReaction.NodeReaction3D.Add(reaction);
                    }
                }
            }

            if (data.System == TalvedexSystem.Sigmatec)
            {
                // For Sigmatec the reactions come from point supports directly. Each support is
                // read once, keyed by node id, in the order the elements meet them. The first two
                // are kept, and of supports 2 to 5 only the one with the largest Rz is kept, under
                // a shared label. At least six distinct supports are required.
                var sectionList = new List<IElement1D>();
                // All elements of the selected members are collected in member order; this branch
                // has no cap at member 5.
                for (int i = begMember; i <= endMember; i++)
                {
                    sectionList.AddRange(members[i].Elements1D);
                }

                IIdentSection identSectionBeg = null;
                FEMIdent idBeg = new FEMIdent(true, 0);
                var reactionList = new List<Reaction3D>();
                foreach (var section in sectionList)
                {
                    // Each element can match a support at its start point, its end point, or both.
                    IPointSupportNode psn = pointSupports.FirstOrDefault(x => x.GeoPoint == section.LineSegment.StartPoint);
                    IPointSupportNode psn2 = pointSupports.FirstOrDefault(x => x.GeoPoint == section.LineSegment.EndPoint);
                    if (psn != null)
                    {
                        // Deduplication by node id means a node shared by consecutive elements is
                        // read once, at its first encounter.
                        if (reactionList.FirstOrDefault(x => x.NodeId == psn.Id) == null)
                        {
                            this.femResultsProviderReaction.GetDx(TypeResults.EUTReactions, psn, idBeg, ref identSectionBeg);
                            this.femResultsProviderReaction.GetResultsVal(TypeResults.EUTReactions, psn, FEMIdent.NotUseInx, identSectionBeg.GetDx(), ref combi, out var arrayReaction);
                            var reactionBeg = new Reaction3D() { Rz = arrayReaction[2], NodeId = psn.Id, NodeName = psn.Id.ToString() };
                            reactionList.Add(reactionBeg);
                        }
                    }
                    if (psn2 != null)
                    {
                        if (reactionList.FirstOrDefault(x => x.NodeId == psn2.Id) == null)
                        {
                            this.femResultsProviderReaction.GetDx(TypeResults.EUTReactions, psn2, idBeg, ref identSectionBeg);
                            this.femResultsProviderReaction.GetResultsVal(TypeResults.EUTReactions, psn2, FEMIdent.NotUseInx, identSectionBeg.GetDx(), ref combi, out var arrayReaction);
                            var reactionBeg = new Reaction3D() { Rz = arrayReaction[2], NodeId = psn2.Id, NodeName = psn2.Id.ToString() };

                            reactionList.Add(reactionBeg);
                        }
                    }
                }
                // The first two reactions in encounter order are kept as they are.
                modelReaction.NodeReaction3D.Add(reactionList[0]);
                modelReaction.NodeReaction3D.Add(reactionList[1]);
                // Example: with Rz of supports 2 to 5 equal to 4.1, 5.3, 5.0 and 4.8, middle ends
                // at 3 and the governing Rz is 5.3.
                int middle = 2;
                double governingRz = reactionList[2].Rz;
                for (int i = 3; i < 6; i++)
                {
                    if (governingRz < reactionList[i].Rz)
                    {
                        middle = i;
                        governingRz = reactionList[i].Rz;
                    }
                }

                // The chosen reaction object is renamed in place with a text resource label before
                // it is added as the third entry.
                reactionList[middle].NodeName = TextResources.GetText(5677);
                modelReaction.NodeReaction3D.Add(reactionList[middle]);
            }
            return modelReaction;
        }

        /// <summary>
        /// Returns one reaction set per load case. The combination holds every load case at factor
        /// 0, and each one in turn is switched to 1 and back to 0, so each pass reads exactly one
        /// load case. Every load case id must be present in the map.
        /// </summary>
        public IList<LoadCasesReaction3D> GetReaction(TalvedexSystem system, int begMember, int endMember, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            // One LoadCasesReaction3D is added per load case, in load case order, for whichever
            // system branch runs.
            IList<LoadCasesReaction3D> loadCasesReactions = new List<LoadCasesReaction3D>();
            IList<IMember1D> members = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            IList<IPointSupportNode> pointSupports = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();
            IList<ILoadCase> loadCases = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();

            // Every load case starts at factor 0, with the coefficient index equal to its
            // position, so CombiRule[i] belongs to loadCases[i].
            CombiDescription combi = new CombiDescription();
            int i = 0;
            foreach (ILoadCase loadCase in loadCases)
            {
                combi.CombiRule.Add(new CombiCoefficient(0f, i, loadCase));
                i++;
            }

            // The counter is reset and advanced in step with the load case loop, so it always
            // points at the current load case's CombiRule entry.
            i = 0;
            if (system == TalvedexSystem.Butt)
            {
                foreach (ILoadCase loadCase in loadCases)
                {
                    // The map indexer throws if a load case id is missing.
                    var typeOfLoadCase = loadCaseSM_ToTypeLoadCaseMap[loadCase.Id];

                    var loadCasesReaction = new LoadCasesReaction3D();

                    loadCasesReaction.TypeOfLoadCase = typeOfLoadCase;

                    // CombiRule entries are read, changed and written back, because they are
                    // copied out rather than edited in place.
                    var parLoadCase = combi.CombiRule[i];
                    parLoadCase.LcCoeff = 1f;
                    combi.CombiRule[i] = parLoadCase;

                    // Unlike GetSWReaction, this has no cap at member 5 and no doubling for double
                    // profiles.
                    for (int j = begMember; j <= endMember; j++)
                    {
                        int numSections = this.femResultsProviderForces.GetNumSection(members[j]);

                        IIdentSection identSectionBeg = null;
                        FEMIdent idBeg = new FEMIdent(true, 0);

                        this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, members[j], idBeg, ref identSectionBeg);
                        this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, members[j], idBeg, 0, ref combi, out this.arrForces);
                        var reactionBeg = new Reaction3D() { Rz = this.arrForces[2], NodeId = loadCasesReaction.NodeReaction3D.Count + 1, NodeName = (loadCasesReaction.NodeReaction3D.Count + 1).ToString() };

                        loadCasesReaction.NodeReaction3D.Add(reactionBeg);

                        IIdentSection identSectionEnd = null;
                        FEMIdent idEnd = new FEMIdent(true, numSections - 1);
                        this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, members[j], idEnd, ref identSectionEnd);
                        this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, members[j], idEnd, 0, ref combi, out this.arrForces);
                        var reactionEnd = new Reaction3D() { Rz = -this.arrForces[2], NodeId = loadCasesReaction.NodeReaction3D.Count + 1, NodeName = (loadCasesReaction.NodeReaction3D.Count + 1).ToString() };

                        loadCasesReaction.NodeReaction3D.Add(reactionEnd);
                    }

                    // Restoring factor 0 before the next pass keeps exactly one load case active.
                    // Example: with three load cases, the passes use factors {1,0,0}, {0,1,0} and
                    // {0,0,1}.
                    parLoadCase.LcCoeff = 0f;
                    combi.CombiRule[i] = parLoadCase;
                    i++;

                    loadCasesReactions.Add(loadCasesReaction);
                }
            }

            if (system == TalvedexSystem.Sleeved)
            {
                // The support ident is reused across all load cases and members.
                IIdentSection identSection = null;
                FEMIdent id = new FEMIdent(true, 0);
                foreach (ILoadCase loadCase in loadCases)
                {
                    var typeOfLoadCase = loadCaseSM_ToTypeLoadCaseMap[loadCase.Id];

                    var loadCasesReaction = new LoadCasesReaction3D();
                    loadCasesReaction.TypeOfLoadCase = typeOfLoadCase;

                    var parLoadCase = combi.CombiRule[i];
                    parLoadCase.LcCoeff = 1f;
                    combi.CombiRule[i] = parLoadCase;

                    for (int j = begMember; j <= endMember; j++)
                    {
                        // Even members give the start shear and then the reaction of the support
                        // at their first element's end point, as in GetSWReaction.
                        if (j == 0 || j == 2 || j == 4 || j == 6)
                        {
                            IIdentSection identSectionBeg = null;
                            FEMIdent idBeg = new FEMIdent(true, 0);
                            this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, members[j], idBeg, ref identSectionBeg);
                            this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, members[j], idBeg, 0, ref combi, out this.arrForces);
                            var reaction = new Reaction3D() { Rz = this.arrForces[2], NodeId = loadCasesReaction.NodeReaction3D.Count + 1, NodeName = (loadCasesReaction.NodeReaction3D.Count + 1).ToString() };
                            loadCasesReaction.NodeReaction3D.Add(reaction);

                            var psn = pointSupports.FirstOrDefault(x => x.GeoPoint == members[j].Elements1D[0].LineSegment.EndPoint);

                            this.femResultsProviderReaction.GetDx(TypeResults.EUTReactions, psn, id, ref identSection);
                            this.femResultsProviderReaction.GetResultsVal(TypeResults.EUTReactions, psn, FEMIdent.NotUseInx, identSection.GetDx(), ref combi, out var arrayReaction);

                            reaction = new Reaction3D() { Rz = arrayReaction[2], NodeId = loadCasesReaction.NodeReaction3D.Count + 1, NodeName = (loadCasesReaction.NodeReaction3D.Count + 1).ToString() };

                            loadCasesReaction.NodeReaction3D.Add(reaction);
                        }
                        // Odd members give only the negated end shear from their last result
                        // section.
                        if (j == 1 || j == 3 || j == 5 || j == 7)
                        {
                            IIdentSection identSectionEnd = null;
                            FEMIdent idEnd = new FEMIdent(true, 0);
                            this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, members[j], idEnd, ref identSectionEnd);
                            var sectionCount = this.femResultsProviderForces.GetNumSection(members[j]);
                            idEnd = new FEMIdent(true, sectionCount - 1);
                            this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, members[j], idEnd, ref identSectionEnd);

                            this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, members[j], idEnd, 0, ref combi, out this.arrForces);
                            var reaction = new Reaction3D() { Rz = -this.arrForces[2], NodeId = loadCasesReaction.NodeReaction3D.Count + 1, NodeName = (loadCasesReaction.NodeReaction3D.Count + 1).ToString() };

                            loadCasesReaction.NodeReaction3D.Add(reaction);
                        }
                    }
                    parLoadCase.LcCoeff = 0f;
                    combi.CombiRule[i] = parLoadCase;
                    i++;

                    loadCasesReactions.Add(loadCasesReaction);
                }
            }

            if (system == TalvedexSystem.Sigmatec)
            {
                foreach (ILoadCase loadCase in loadCases)
                {
                    var typeOfLoadCase = loadCaseSM_ToTypeLoadCaseMap[loadCase.Id];

                    var loadCasesReaction = new LoadCasesReaction3D();
                    var nodeReactionAll = new List<Reaction3D>();
                    loadCasesReaction.TypeOfLoadCase = typeOfLoadCase;

                    var parLoadCase = combi.CombiRule[i];
                    parLoadCase.LcCoeff = 1f;
                    combi.CombiRule[i] = parLoadCase;

                    // Every point support is read for each load case, in container order,
                    // regardless of begMember and endMember.
                    foreach (var ps in pointSupports)
                    {
                        // Only component 2 is read, before the next query replaces the shared
                        // buffer.
                        var arrayReaction = GetReactionValues(ps, combi);
                        var reaction = new Reaction3D()
                        {
                            NodeId = ps.Id,
                            NodeName = ps.Name,
                            Rz = arrayReaction[2],
                            MemberId = 1
                        };
                        nodeReactionAll.Add(reaction);
                    }

                    // The first two supports in container order are kept; the governing one of
                    // supports 2 to 5 becomes the third entry.
                    loadCasesReaction.NodeReaction3D.Add(nodeReactionAll[0]);
                    loadCasesReaction.NodeReaction3D.Add(nodeReactionAll[1]);
                    int middle = 2;
                    double governingRz = nodeReactionAll[2].Rz;
                    // Example for an uplift case: Rz values −2.0, −3.5, −1.8 and −2.2 for supports
                    // 2 to 5 select support 3.
                    for (int j = 3; j < 6; j++)
                    {
                        // For uplift cases the governing inner support is the one with the
                        // smallest (most negative) Rz. Otherwise it is the one with the largest
                        // Rz.
                        if (typeOfLoadCase == TypeOfLoadCase.WUr || typeOfLoadCase == TypeOfLoadCase.PWU)
                        {
                            if (governingRz > nodeReactionAll[j].Rz)
                            {
                                middle = j;
                                governingRz = nodeReactionAll[j].Rz;
                            }
                        }
                        else
                        {
                            if (governingRz < nodeReactionAll[j].Rz)
                            {
                                middle = j;
                                governingRz = nodeReactionAll[j].Rz;
                            }
                        }
                    }

                    // The chosen reaction is renamed in place with the same text resource label
                    // that GetSWReaction uses.
                    nodeReactionAll[middle].NodeName = TextResources.GetText(5677);
                    loadCasesReaction.NodeReaction3D.Add(nodeReactionAll[middle]);

                    // The factor is reset and the counter advanced as in the other branches.
                    parLoadCase.LcCoeff = 0f;
                    combi.CombiRule[i] = parLoadCase;
                    i++;

                    loadCasesReactions.Add(loadCasesReaction);
                }
            }

            return loadCasesReactions;
        }

        /// <summary>
        /// Queries the reaction at the support's geometric point. It returns the shared arrForces
        /// field, which is replaced on the next query.
        /// </summary>
        private float[] GetReactionValues(IPointSupportNode pointSupport, CombiDescription combi)
        {
            // The reaction is queried on the support's geometric point, without a section index,
            // at position 0.
            var geoPoint = pointSupport.GeoPoint as IModelItem;
            this.femResultsProviderReaction.GetResultsVal(TypeResults.EUTReactions, geoPoint, FEMIdent.NotUseInx, 0, ref combi, out this.arrForces);

            return this.arrForces;
        }

        /// <summary>
        /// Linearly interpolates every component between two result arrays. Exact hits on either
        /// end return that input array itself, not a copy.
        /// </summary>
        private static float[] LinearEquationY2(double xBeg, float[] forceBeg, double xEnd, float[] forceEnd, double x)
        {
            // Exact matches are checked first, so a boundary that coincides with a section returns
            // that section's array unchanged.
            if (x == xBeg)
            {
                return forceBeg;
            }
            if (x == xEnd)
            {
                return forceEnd;
            }
            float[] arrayOut = new float[forceBeg.Length];
            // Example: values 2 at x 1.0 and 6 at x 2.0 give 3 at x 1.25, component by component.
            for (int i = forceBeg.Length - 1; i >= 0; i--)
            {
                arrayOut[i] = (float)MathHelper.Interpolate(xBeg, forceBeg[i], xEnd, forceEnd[i], x);
            }
            return arrayOut;
        }

        private IList<float[]> GetDeformationsUls(LoadSituationType loadSituation)
        {
            // Returns the roof provider's ULS combinations for the data's country code and the
            // given load situation.
            return CombiProvider.GetRoofCombiProvider(this.data.CountryCode).GetUlsCombinations(null, new CombiProvider.CombiSettings { LoadSituation = loadSituation });
        }

        private IList<float[]> GetReactionsUls(LoadSituationType loadSituation)
        {
            // Returns the SLS combinations of the same roof provider, for the given load
            // situation.
            return CombiProvider.GetRoofCombiProvider(this.data.CountryCode).GetSlsCombinations(null, new CombiProvider.CombiSettings { LoadSituation = loadSituation });
        }

        /// <summary>
        /// Scans the FEM result sections of a member and returns the maximum and the minimum of the
        /// value at index within [posBeg, posEnd] as (posMax, arrMax, posMin, arrMin). Reversed
        /// bounds are swapped first. Where a range boundary falls between two result sections, the
        /// values at the boundary are linearly interpolated from the neighbouring sections, so the
        /// boundaries count as candidates. Example: sections at 0.0 and 0.5 with M = 0 and 10, and
        /// posBeg = 0.2, give an interpolated boundary value of 4 at 0.2.
        /// </summary>
        private (double, float[], double, float[]) CompareAndSwap(IMember1D container, double posBeg, double posEnd, CombiDescription combi, SectionIndex sectionIndex)
        {
            // After the swap posBeg is never larger than posEnd, which the range tests below rely
            // on.
            if (posBeg > posEnd)
            {
                CI.Mathematics.Tools.Swap(ref posBeg, ref posEnd);
            }

            float[] arrMax = null;
            float[] arrMin = null;
            float[] valBegin = null;
            double posMax = 0;
            double posMin = 0;
            double posOld = 0;
            // The enum value selects which of the six components is compared; the builders pass
            // End, so they compare component 4.
            int index = (int)sectionIndex;
            // Sections are scanned in index order, and the loop assumes their positions increase
            // along the member.
            int count = this.femResultsProviderForces.GetNumSection(container);
            for (int i = 0; i < count; i++)
            {
                IIdentSection identSection = null;
                FEMIdent id = new FEMIdent(true, i);
                this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, container, id, ref identSection);
                // The section position along the member, used for the range tests and stored as
                // the candidate position.
                var pos = identSection.GetDx();
                this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, container, id, 0, ref combi, out this.arrForces);
                // A section is processed only when it lies at or after posBeg and the previous
                // section was still before posEnd. This lets the first section past posEnd take
                // part, so the end boundary can be interpolated from it.
                if (posBeg <= pos && posOld < posEnd)
                {
                    // valBegin holds the previous section's values, so interpolating at posBeg
                    // needs a section before the range. When posBeg is at or before the first
                    // section, posOld is still 0 and this branch is not taken.
                    if (posOld < posBeg)
                    {
                        // Trace with sections at 0, 0.5 and 1.0 and range [0.2, 0.8]: 0 is
                        // skipped, 0.5 interpolates at 0.2 and is then compared itself, and 1.0
                        // only supplies the interpolated value at 0.8.
                        float[] arrayTmp = LinearEquationY2(posOld, valBegin, pos, this.arrForces, posBeg);
                        this.CompareAndSwapMax(ref posMax, ref arrMax, ref arrayTmp, ref posBeg, index);
                        this.CompareAndSwapMin(ref posMin, ref arrMin, ref arrayTmp, ref posBeg, index);
                    }
                    else if (posEnd <= pos)
                    {
                        float[] arrayTmp = LinearEquationY2(posOld, valBegin, pos, this.arrForces, posEnd);
                        this.CompareAndSwapMax(ref posMax, ref arrMax, ref arrayTmp, ref posEnd, index);
                        this.CompareAndSwapMin(ref posMin, ref arrMin, ref arrayTmp, ref posEnd, index);
                    }
                    // Only sections strictly inside the range are compared directly. A section at
                    // or past posEnd contributes only through the interpolated boundary value.
                    if (pos < posEnd)
                    {
                        // arrForces is passed by ref and the comparers keep the reference, not a
                        // copy. The next GetResultsVal call reassigns arrForces through its out
                        // parameter, so the stored extreme stays valid only as long as the
                        // provider hands out a new array on each call.
                        this.CompareAndSwapMax(ref posMax, ref arrMax, ref this.arrForces, ref pos, index);
                        this.CompareAndSwapMin(ref posMin, ref arrMin, ref this.arrForces, ref pos, index);
                    }
                }
                // The previous section's values are kept as the left operand for interpolating at
                // posBeg or posEnd in the next iteration.
                valBegin = this.arrForces;
                posOld = pos;
            }
            // Both arrays stay null when no section passes the range test.
            return (posMax, arrMax, posMin, arrMin);
        }

        /// <summary>
        /// Keeps the array with the larger value at index, together with its position. The first
        /// candidate is always taken. On a tie the earlier position wins.
        /// </summary>
        private void CompareAndSwapMax(ref double pos, ref float[] x, ref float[] y, ref double posNew, int index)
        {
            // The first candidate is taken unconditionally, which seeds the comparison.
            if (x == null)
            {
                pos = posNew;
                x = y;
                return;
            }

            // A strict comparison, so an equal later value does not replace the stored position.
            if (x[index] < y[index])
            {
                pos = posNew;
                x = y;
            }
        }

        /// <summary>
        /// Keeps the array with the smaller value at index, together with its position. The first
        /// candidate is always taken. On a tie the earlier position wins.
        /// </summary>
        private void CompareAndSwapMin(ref double pos, ref float[] x, ref float[] y, ref double posNew, int index)
        {
            if (x == null)
            {
                pos = posNew;
                x = y;
                return;
            }

            if (x[index] > y[index])
            {
                pos = posNew;
                x = y;
            }
        }

        /// <summary>
        /// Finds the deformation section with the largest absolute Z value (index 2) over all
        /// result sections of the member. When every value is zero it returns position 0 and an
        /// all-zero array. The section count comes from the forces provider, which assumes the
        /// forces and deformation results share the same sectioning.
        /// </summary>
        private (double, float[]) GetDeformationsDynamicMax(IMember1D container, CombiDescription combi)
        {
            // Starts from zeros, so only a section with a nonzero Z value replaces position 0.
            var result = new float[6];
            double posBeg = 0;
            int count = this.femResultsProviderForces.GetNumSection(container);
            for (int i = 0; i < count; i++)
            {
                IIdentSection identSection = null;
                FEMIdent id = new FEMIdent(true, i);
                this.femResultsProviderDeflection.GetDx(TypeResults.EUTDeformations, container, id, ref identSection);
                this.femResultsProviderDeflection.GetResultsVal(TypeResults.EUTDeformations, container, id, 0, ref combi, out this.arrForces);
                // The comparison is strict, so of several equal magnitudes the first section found
                // is kept.
                if (Math.Abs(this.arrForces[2]) > Math.Abs(result[2]))
                {
                    // The values are copied because arrForces is overwritten by the next
                    // GetResultsVal call.
                    Array.Copy(this.arrForces, result, this.arrForces.Length);
                    // The position of the section that set the maximum, read from the deflection
                    // provider's section.
                    posBeg = identSection.GetDx();
                }
            }

            return (posBeg, result);
        }

        /// <summary>
        /// Reads internal forces at an arbitrary position, interpolated by the provider. The
        /// returned array is the shared arrForces field, so callers that keep it while making
        /// another query depend on the provider allocating a new array on each call.
        /// </summary>
        private float[] GetDeformations(IMember1D container, double posBeg, CombiDescription combi)
        {
            // FEMIdent.NotUseInx makes the provider use posBeg as a position instead of a section
            // index.
            this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, container, FEMIdent.NotUseInx, posBeg, ref combi, out this.arrForces);
            return this.arrForces;
        }

        /// <summary>
        /// Returns the minimum of the value at sectionIndex when it lies strictly inside the range.
        /// When the minimum sits on either boundary, within 1e-10, the maximum is returned instead.
        /// For a sagging span this picks the interior extreme rather than a support section value.
        /// </summary>
        private (double, float[]) GetDeformationsMid(IMember1D container, double posBeg, double posEnd, CombiDescription combi, SectionIndex sectionIndex)
        {
            var extremes = this.CompareAndSwap(container, posBeg, posEnd, combi, sectionIndex);
            // Example: for the range [0.00001, 5.49999], a minimum found at 0.00001 makes the
            // method return the maximum and its position instead.
            if (CI.Extension.IsEqual(extremes.Item3, posBeg, 1e-10) || CI.Extension.IsEqual(extremes.Item3, posEnd, 1e-10))
            {
                return (extremes.Item1, extremes.Item2);
            }

            return (extremes.Item3, extremes.Item4);
        }

        private (double, float[]) GetDeformationsMax(IMember1D container, double posBeg, double posEnd, CombiDescription combi, SectionIndex sectionIndex)
        {
            // Only the maximum half of the scan is returned; the minimum is discarded.
            var extremes = this.CompareAndSwap(container, posBeg, posEnd, combi, sectionIndex);
            return (extremes.Item1, extremes.Item2);
        }

        /// <summary>
        /// Walks the elements cumulatively and returns the begin cross-section of the first element
        /// whose end reaches pos. A position beyond the total length falls back to the first
        /// element's section.
        /// </summary>
        private string GetProfileName(IMember1D member, double pos)
        {
            // Example: elements of length 2.0 and 4.0 and pos 3.1 give cumulative ends 2.0 then
            // 6.0, so the second element's name is returned; pos 2.0 returns the first element's.
            double position = 0;
            int i = 0;
            while (i < member.Elements1D.Count)
            {
                var element = member.Elements1D[i];
                var length = GeomOperation.GetLength(element.LineSegment);
                position += length;
                if (pos <= position)
                {
                    return element.CrossSectionBegin.Name;
                }
                i++;
            }

            // Reached only when pos exceeds the sum of all element lengths.
            return member.Elements1D[0].CrossSectionBegin.Name;
        }

        /// <summary>
        /// Collects the positions where the moment (index 4) changes sign or is numerically zero,
        /// interpolating linearly between neighbouring sections. Returns null when the moment is
        /// zero along the whole member, so callers must tell "no moment" apart from "no zero
        /// crossing" (an empty list).
        /// </summary>
        private IList<double> GetZeroMomentPosition(IMember1D container, CombiDescription combi)
        {
            List<double> result = new List<double>();
            // Becomes true at the first section whose moment is not within 1e-9 of zero.
            bool isDiffFromZero = false;

            double old = 0;
            double oldX = 0;
            int count = this.femResultsProviderForces.GetNumSection(container);

            for (int i = 0; i < count; i++)
            {
                IIdentSection identSection = null;
                FEMIdent id = new FEMIdent(true, i);
                this.femResultsProviderForces.GetDx(TypeResults.EUTInternalForces, container, id, ref identSection);
                this.femResultsProviderForces.GetResultsVal(TypeResults.EUTInternalForces, container, id, 0, ref combi, out this.arrForces);
                // Collected across every section, so a single nonzero moment makes the method
                // return a list.
                isDiffFromZero |= !CI.Extension.IsZero(arrForces[4], 0.000000001f);
                if (i == 0)
                {
                    // The first section only seeds the previous moment and records itself if it is
                    // zero; no crossing is possible yet.
                    old = arrForces[4];
                    if (CI.Extension.IsZero(arrForces[4], 0.000000001f))
                    {
                        result.Add(identSection.GetDx());
                    }
                }
                else
                {
                    double crossingX;
                    // A section whose moment is numerically zero records its own position, and the
                    // sign test is skipped.
                    if (CI.Extension.IsZero(arrForces[4], 0.000000001f))
                    {
                        result.Add(identSection.GetDx());
                    }
                    else if (Math.Sign(arrForces[4]) != Math.Sign(old))
                    {
                        // When the previous value was itself zero, its position was already added,
                        // so no interpolated crossing is added a second time.
                        if (!CI.Extension.IsZero(old, 0.000000001))
                        {
                            // Interpolates position as a function of moment at moment 0. Example:
                            // −2 at 1.0 and 6 at 1.5 give a crossing at 1.125.
                            crossingX = MathHelper.Interpolate(old, oldX, arrForces[4], identSection.GetDx(), 0);
                            result.Add(crossingX);
                        }
                    }
                    // The previous moment and position are updated after every section from index
                    // 1 on.
                    old = arrForces[4];
                    oldX = identSection.GetDx();
                }
            }

            // An all-zero moment diagram yields null instead of the list of every section
            // position.
            if (!isDiffFromZero)
            {
                return null;
            }

            return result;
        }

        #endregion

        #region Nested types

        /// <summary>
        /// One sampled position in a bay. Values holds the six local result components read at
        /// Position, and Profile is the cross-section name there.
        /// </summary>
        [DebuggerDisplay("Index={Index}")]
        internal sealed class SectionResult
        {
            /// <summary>
            /// Ordinal of the section within its bay as set by the builders. In the Sigmatec end
            /// bay two sections carry Index 2.
            /// </summary>
            public int Index { get; set; }

            public bool IsLap { get; set; }

            /// <summary>
            /// Set only inside this assembly; the Sleeved and Sigmatec builders mark support
            /// sections with it.
            /// </summary>
            public bool IsSupportSection { get; internal set; }

            public double Position { get; set; }

            public string Profile { get; set; }

            /// <summary>
            /// Holds the array returned by the query, without a copy. The inner-bay envelope
            /// overwrites bay 2's arrays in place with magnitudes.
            /// </summary>
            public float[] Values { get; set; }

            /// <summary>
            /// Set by the Sleeved and Sigmatec builders: true at support and overlap sections,
            /// false at the interior extreme.
            /// </summary>
            public bool SuppressLtb { get; set; }

            /// <summary>
            /// Set on the end bay's sections, and on bay 1's end section when it has no end
            /// overlap.
            /// </summary>
            public bool SuppressLtbSP { get; set; }
        }

        /// <summary>
        /// Results for one bay, one per member in member order.
        /// </summary>
        internal sealed class BayResult
        {
            /// <summary>
            /// Sections in the order the builder adds them, which matches their Index values except
            /// in the Sigmatec end bay.
            /// </summary>
            public List<SectionResult> Forces { get; } = new List<SectionResult>();

            /// <summary>
            /// Filled only when the builder has a characteristic or ULS combination to read
            /// deflections with.
            /// </summary>
            public SectionResult Deflection { get; internal set; }

            /// <summary>
            /// Filled by the Sleeved and Sigmatec builders; the Butt builder leaves it null.
            /// </summary>
            public NegativeDeflectionInfo NegativeDeflection { get; internal set; }
        }

        /// <summary>
        /// Bays are in member order; Supports holds the end support and at most the first two inner
        /// supports.
        /// </summary>
        internal sealed class SpanResults
        {
            public List<BayResult> Bays { get; } = new List<BayResult>();

            public List<VariableSpanFemResultsService.SupportResult> Supports { get; } = new List<VariableSpanFemResultsService.SupportResult>();
        }

        /// <summary>
        /// Index into a six-component result array. The aliases share values, so only the numeric
        /// index matters; End = 4 is the component that moment-based callers read elsewhere as [4].
        /// </summary>
        private enum SectionIndex
        {
            Start = 0,
            StartAlt = 0,
            StartAlt2 = 0,
            Quarter = 1,
            QuarterAlt = 1,
            QuarterAlt2 = 1,
            Middle = 2,
            MiddleAlt = 2,
            MiddleAlt2 = 2,
            ThreeQuarter = 3,
            ThreeQuarterAlt = 3,
            ThreeQuarterAlt2 = 3,
            /// <summary>
            /// Every caller in this class passes End, so the range searches compare component 4.
            /// </summary>
            End = 4,
            EndAlt = 4,
            EndAlt2 = 4,
            Last = 5,
            LastAlt = 5,
            LastAlt2 = 5,
        }

        #endregion
    }
}
