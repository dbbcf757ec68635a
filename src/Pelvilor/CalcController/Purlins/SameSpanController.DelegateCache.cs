/*
 * Holds a tolerance-aware division helper for the controller and a nested cache of small filters,
 * projections and min/max reducers over FEM bay results, ULS load situations, profiles and
 * load-case reactions. Each reducer is an instance method on the single shared Instance, and
 * static delegate fields hold bound forms of some of those methods, so a LINQ call can pass the
 * same Func object on every call instead of allocating a new delegate. Several methods fill their
 * delegate field on first use. MinOfFirstFourBays, for example, creates the bay selector bound to
 * MinSectionValueOfBay, and that method creates the section selector bound to ReadSectionValue1.
 * Every section reader takes the same element, Values[0][2], so the min, max and max-abs reducers
 * differ only in how they fold that value.
 */
namespace Pelvilor.CalcController.Purlins {
    using CI.StructModel.Loading;
    using Pelvilor.CalcController.Checks;
    using Pelvilor.Common.Helpers;
    using Pelvilor.Common;
    using Pelvilor.DataModel.Profiles;
    using Pelvilor.DataModel.Purlins;
    using Pelvilor.DataModel;
    using System.Collections.Generic;
    using System.Linq;

    public partial class SameSpanController : CalculationController {
        /// <summary>
        /// Returns 1 without dividing when the operands are equal within 1e-10 as judged by
        /// CI.Extension.IsEqual; otherwise it is plain double division. For example, 4.0 and 4.0
        /// give 1 directly and 6 and 3 give 2. For 5 and 0, which are not within tolerance, double
        /// division yields positive infinity rather than throwing.
        /// </summary>
        internal static double SafeDivide(double numerator, double denominator) {
            if (CI.Extension.IsEqual(numerator, denominator, 1e-10)) {
                return 1;
            }
            return numerator / denominator;
        }

        [global::System.Serializable]
        internal sealed partial class DelegateCache {
            /// <summary>
            /// Filters and selectors are kept in public static fields so a query can reuse one
            /// delegate object. Each starts null. The methods below that read one of these fields
            /// create and store the delegate when they find it null.
            /// </summary>
            public static global::System.Func<global::Pelvilor.CalcController.Checks.InputParams,
                bool> NonZeroCalcFilter;

            public static global::System.Func<global::Pelvilor.CalcController.IDangerousCombinationUlsSls,
                bool> UlsSituation2Or6Filter;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.InputParams,
                bool> CalcIsZeroFilter;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.SectionForces,
                bool> IsEndBay;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.SectionForces,
                double> AbsMoment1;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.SectionForces,
                double> AbsMoment2;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.SectionForces,
                double> AbsMoment3;

            /// <summary>
            /// Filled on the first call of MinSectionValueOfBay with a delegate bound to
            /// ReadSectionValue1.
            /// </summary>
            public static global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                float> SectionMinSelector;

            /// <summary>
            /// Filled by MinOfFirstFourBays with a delegate bound to MinSectionValueOfBay. That
            /// method in turn fills SectionMinSelector, so a first call to MinOfFirstFourBays
            /// populates both fields.
            /// </summary>
            public static global::System.Func<global::Pelvilor.CalcController.IFemBayResults,
                float> BayMinSelector;

            public static global::System.Func<global::Pelvilor.CalcController.IFemBaysResults,
                float[]> BaysMinArraySelector;

            /// <summary>
            /// Filled on the first call of MaxSectionValueOfBay with a delegate bound to
            /// ReadSectionValue2.
            /// </summary>
            public static global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                float> SectionMaxSelector;

            /// <summary>
            /// Filled by MaxOfFirstFourBays through its ?? assignment, with a delegate bound to
            /// MaxSectionValueOfBay.
            /// </summary>
            public static global::System.Func<global::Pelvilor.CalcController.IFemBayResults,
                float> BayMaxSelector;

            public static global::System.Func<global::Pelvilor.CalcController.IFemBaysResults,
                float[]> BaysMaxArraySelector;

            public static global::System.Func<global::Pelvilor.CalcController.IFemBaysResults,
                global::System.Collections.Generic.IEnumerable<global::Pelvilor.CalcController.IFemBayResults>> TakeFourBaysSelector;

            /// <summary>
            /// Filled by MaxSectionValueOfBayB with a delegate bound to ReadSectionValue3, separate
            /// from SectionMaxSelector although both read the same element.
            /// </summary>
            public static global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                float> SectionMaxBSelector;

            public static global::System.Func<global::Pelvilor.CalcController.IFemBayResults,
                float> BayMaxBSelector;

            public static global::System.Func<global::Pelvilor.CalcController.IFemBaysResults,
                global::System.Collections.Generic.IEnumerable<global::Pelvilor.CalcController.IFemBayResults>> AllBaysSelector;

            /// <summary>
            /// Filled by MinSectionValueOfBayB with a delegate bound to ReadSectionValue4.
            /// </summary>
            public static global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                float> SectionMinBSelector;

            public static global::System.Func<global::Pelvilor.CalcController.IFemBayResults,
                float> BayMinBSelector;

            public static global::System.Func<global::Pelvilor.CalcController.IDangerousCombinationUlsSls,
                bool> UlsSituationGroupBFilter;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.SectionForces,
                double> AbsMoment4;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.SectionForces,
                double> AbsMoment5;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.SectionForces,
                double> AbsMoment6;

            public static global::System.Func<global::Pelvilor.DataModel.Purlins.LoadSituationType,
                bool> LoadSituationNotFiveOrSixFilter;

            public static global::System.Func<global::Pelvilor.CalcController.IFemBaysResults,
                global::System.Collections.Generic.IEnumerable<global::Pelvilor.CalcController.IFemBayResults>> BaysIdentitySelector;

            /// <summary>
            /// Filled by MaxAbsOfBaySections for its max pass, with a delegate bound to
            /// ReadSectionValue5.
            /// </summary>
            public static global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                float> SectionMaxCSelector;

            /// <summary>
            /// Filled by MaxAbsOfBaySections for its min pass, with a delegate bound to
            /// ReadSectionValue6.
            /// </summary>
            public static global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                float> SectionMinCSelector;

            public static global::System.Func<global::Pelvilor.CalcController.IFemBayResults,
                float> BayMaxCSelector;

            /// <summary>
            /// The seven C*DSelector fields take a (ProfileResult, NegativeDeflectionInfo) pair,
            /// which is the signature of ReadC1D to ReadC7D. Each of those methods reads only the
            /// ProfileResult half.
            /// </summary>
            public static global::System.Func<(global::Pelvilor.CalcController.Checks.ProfileResult, global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo),
                double> C1DSelector;

            public static global::System.Func<(global::Pelvilor.CalcController.Checks.ProfileResult, global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo),
                double> C2DSelector;

            public static global::System.Func<(global::Pelvilor.CalcController.Checks.ProfileResult, global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo),
                double> C3DSelector;

            public static global::System.Func<(global::Pelvilor.CalcController.Checks.ProfileResult, global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo),
                double> C4DSelector;

            public static global::System.Func<(global::Pelvilor.CalcController.Checks.ProfileResult, global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo),
                double> C5DSelector;

            public static global::System.Func<(global::Pelvilor.CalcController.Checks.ProfileResult, global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo),
                double> C6DSelector;

            public static global::System.Func<(global::Pelvilor.CalcController.Checks.ProfileResult, global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo),
                double> C7DSelector;

            public static global::System.Func<global::System.Collections.Generic.KeyValuePair<string, global::Pelvilor.DataModel.Profiles.ProfileChars>,
                global::Pelvilor.DataModel.Profiles.ProfileChars> ProfileEntryValueSelector;

            public static global::System.Func<global::Pelvilor.DataModel.Profiles.ProfileChars,
                bool> ProfileInertiaAboveLimitFilter;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.LoadCasesReaction3D,
                bool> TypeZeroLoadCaseFilterA;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.LoadCasesReaction3D,
                bool> TypeZeroLoadCaseFilterB;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.InputParams,
                global::Pelvilor.CalcController.Checks.LoadingResult> CalculateLoadingSelector;

            public static global::System.Func<global::System.Collections.Generic.KeyValuePair<string, global::Pelvilor.DataModel.Profiles.ProfileChars>,
                global::Pelvilor.DataModel.Profiles.ProfileChars> ProfileFromEntrySelector;

            public static global::System.Func<(global::Pelvilor.CalcController.Checks.ProfileResult, global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo),
                global::Pelvilor.CalcController.Checks.ProfileResult> ProfileResultSelector;

            public static global::System.Func<(global::Pelvilor.CalcController.Checks.ProfileResult, global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo),
                global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo> NegDeflectionSelector;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.LoadCasesReaction3D,
                bool> TypeZeroLoadCaseFilterC;

            /// <summary>
            /// These use Predicate&lt;T&gt; rather than Func&lt;T, bool&gt;, which is the delegate
            /// type that List&lt;T&gt; methods such as Find, FindAll and Exists accept; the two
            /// types are not interchangeable without wrapping.
            /// </summary>
            public static global::System.Predicate<global::CI.StructModel.Loading.CombiCoefficient> CombiCoefficientPredicate1;

            public static global::System.Predicate<global::CI.StructModel.Loading.CombiCoefficient> CombiCoefficientPredicate2;

            public static global::System.Predicate<global::CI.StructModel.Loading.CombiCoefficient> CombiCoefficientPredicate3;

            public static global::System.Predicate<global::CI.StructModel.Loading.CombiCoefficient> CombiCoefficientPredicate4;

            public static global::System.Predicate<global::CI.StructModel.Loading.CombiCoefficient> CombiCoefficientPredicate5;

            public static global::System.Predicate<global::CI.StructModel.Loading.CombiCoefficient> CombiCoefficientPredicate6;

            public static global::System.Predicate<global::CI.StructModel.Loading.CombiCoefficient> CombiCoefficientPredicate7;

            public static global::System.Predicate<global::CI.StructModel.Loading.CombiCoefficient> CombiCoefficientPredicate8;

            public static global::System.Predicate<global::CI.StructModel.Loading.CombiCoefficient> CombiCoefficientPredicate9;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.LoadCaseCalc,
                bool> LoadCaseCalcFilter1;

            public static global::System.Func<global::Pelvilor.CalcController.Checks.LoadCaseCalc,
                bool> LoadCaseCalcFilter2;

            /// <summary>
            /// Single shared target for the bound delegates. As a static readonly initializer it is
            /// set before the methods below read it, so the lazy delegate creation never binds to
            /// null.
            /// </summary>
            public static readonly global::Pelvilor.CalcController.Purlins.SameSpanController.DelegateCache Instance =
                new global::Pelvilor.CalcController.Purlins.SameSpanController.DelegateCache();

            /// <summary>
            /// Exact comparison: only a true 0 (or -0) is rejected. A moment of 1e-12 passes here,
            /// and NaN passes too, because NaN == 0 is false. IsCalcNearZero uses a tolerance
            /// instead, so the two filters are not exact opposites for values very close to zero.
            /// </summary>
            internal bool IsCalcNonZero(global::Pelvilor.CalcController.Checks.InputParams input) {
                return !(global::System.Math.Abs(input.MBendingDueToNedRay) == 0);
            }

            /// <summary>
            /// Returns true only when Uls is non-null and its load situation is LSGSW or
            /// LSGSWVyhUp. A null Uls yields false instead of throwing, but combination itself must
            /// be non-null.
            /// </summary>
            internal bool IsUlsSituation2Or6(global::Pelvilor.CalcController.IDangerousCombinationUlsSls
                combination) {
                global::Pelvilor.CalcController.IDangerousCombination lsgswUls = combination.Uls;
                bool isLsgsw;
                // A missing ULS combination counts as no match rather than as an error.
                if (lsgswUls == null) {
                    isLsgsw = false;
                } else {
                    isLsgsw = lsgswUls.LoadSituation == global::Pelvilor.DataModel.Purlins.LoadSituationType.LSGSW;
                }

                // Reached only when the first situation did not match. This comparison becomes the
                // method result directly, and the null check is repeated because Uls is read
                // again.
                if (!isLsgsw) {
                    global::Pelvilor.CalcController.IDangerousCombination lsgswUpUls = combination.Uls;
                    if (lsgswUpUls == null) {
                        return false;
                    }

                    return lsgswUpUls.LoadSituation == global::Pelvilor.DataModel.Purlins.LoadSituationType.LSGSWVyhUp;
                }

                return true;
            }

            /// <summary>
            /// Treats the moment magnitude as zero when CI.Extension.IsZero accepts it against the
            /// 1e-09 tolerance. This check, not the exact test in IsCalcNonZero, is the one that
            /// absorbs tiny floating-point remainders.
            /// </summary>
            internal bool IsCalcNearZero(global::Pelvilor.CalcController.Checks.InputParams input) {
                return
                    global::CI.Extension.IsZero(
                        System.Math.Abs(input.MBendingDueToNedRay), 1E-09);
            }

            internal bool IsSectionEndBay(global::Pelvilor.CalcController.Checks.SectionForces
                forces) {
                return forces.IsEndBay;
            }

            /// <summary>
            /// Gives the magnitude of M with its sign dropped, so -12.5 gives 12.5 and a max over
            /// these values picks the largest moment in either direction. AbsMomentValue2 to
            /// AbsMomentValue6 compute the same value.
            /// </summary>
            internal double AbsMomentValue1(global::Pelvilor.CalcController.Checks.SectionForces forces) {
                return global::System.Math.Abs(forces.M);
            }

            internal double AbsMomentValue2(global::Pelvilor.CalcController.Checks.SectionForces forces) {
                return global::System.Math.Abs(forces.M);
            }

            internal double AbsMomentValue3(global::Pelvilor.CalcController.Checks.SectionForces forces) {
                return global::System.Math.Abs(forces.M);
            }

            /// <summary>
            /// Maps at most the first four bays to each bay's minimum section value and copies the
            /// result into an array at once, so later changes to DataBay do not affect it. With six
            /// bays the array has four entries, with two bays two, and with none it is empty.
            /// </summary>
            internal float[] MinOfFirstFourBays(global::Pelvilor.CalcController.IFemBaysResults bays) {
                // Take stops after four elements and does not fail on a shorter sequence. Nothing
                // is read until the ToArray below runs.
                global::System.Collections.Generic.IEnumerable<global::Pelvilor.CalcController.IFemBayResults> firstBays = global::System.Linq.Enumerable.Take(bays.DataBay, 4);
                global::System.Func<global::Pelvilor.CalcController.IFemBayResults,
                    float> selector = BayMinSelector;
                // The first call creates the bay-level delegate from Instance and keeps it in
                // BayMinSelector; later calls reuse it.
                if (selector == null) {

                    selector = new global::System.Func<global::Pelvilor.CalcController.IFemBayResults,
                        float>
                        (Instance.MinSectionValueOfBay);
                    BayMinSelector = selector;
                }

                // ToArray forces evaluation here, so an empty Sections list in any of the first
                // four bays throws during this call and not later.
                return global::System.Linq.Enumerable.ToArray(
                    global::System.Linq.Enumerable.Select(firstBays, selector));
            }

            /// <summary>
            /// Returns the smallest Values[0][2] across the bay's sections. For section values 1.5,
            /// -4 and 3 the result is -4. Enumerable.Min with a float selector throws
            /// InvalidOperationException when Sections is empty.
            /// </summary>
            internal float MinSectionValueOfBay(global::Pelvilor.CalcController.IFemBayResults bay) {
                global::System.Collections.Generic.IList<global::Pelvilor.CalcController.IFemSectionResults> sections = bay.Sections;
                global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                    float> selector = SectionMinSelector;
                // Same lazy fill as in MinOfFirstFourBays, one level down: the section delegate is
                // created once and stored in SectionMinSelector.
                if (selector == null) {

                    selector = new global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                        float>
                        (Instance.ReadSectionValue1);
                    SectionMinSelector = selector;
                }

                return global::System.Linq.Enumerable.Min(sections, selector);
            }

            /// <summary>
            /// Reads the third element of the first row of Values. An empty Values or a first row
            /// shorter than three elements throws an index error. ReadSectionValue2 to
            /// ReadSectionValue6 read the same element.
            /// </summary>
            internal float ReadSectionValue1(global::Pelvilor.CalcController.IFemSectionResults section) {
                return section.Values[0][2];
            }

            /// <summary>
            /// Same shape as MinOfFirstFourBays but folds each bay with MaxSectionValueOfBay. The
            /// ?? assignment stores the delegate in BayMaxSelector on the first call and reuses it
            /// afterwards, and ToArray again evaluates everything immediately.
            /// </summary>
            internal float[] MaxOfFirstFourBays(global::Pelvilor.CalcController.IFemBaysResults bays) {
                return global::System.Linq.Enumerable.ToArray(
                    global::System.Linq.Enumerable.Select(global::System.Linq.Enumerable.Take(bays.DataBay, 4), BayMaxSelector ?? (BayMaxSelector = new global::System.Func<global::Pelvilor.CalcController.IFemBayResults,
                        float>(Instance.MaxSectionValueOfBay))));
            }

            /// <summary>
            /// Returns the largest Values[0][2] across the bay's sections, so section values 1.5,
            /// -4 and 3 give 3. An empty Sections list throws, as in the min version.
            /// </summary>
            internal float MaxSectionValueOfBay(global::Pelvilor.CalcController.IFemBayResults bay) {
                global::System.Collections.Generic.IList<global::Pelvilor.CalcController.IFemSectionResults> sections = bay.Sections;
                global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                    float> selector = SectionMaxSelector;
                if (selector == null) {

                    selector = new global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                        float>
                        (Instance.ReadSectionValue2);
                    SectionMaxSelector = selector;
                }

                return global::System.Linq.Enumerable.Max(sections, selector);
            }

            /// <summary>
            /// Reads the same element as ReadSectionValue1; it is the method bound into
            /// SectionMaxSelector.
            /// </summary>
            internal float ReadSectionValue2(global::Pelvilor.CalcController.IFemSectionResults section) {
                return section.Values[0][2];
            }

            /// <summary>
            /// At most four bays, in their given order. This is lazy, so it reads from bays.DataBay
            /// each time the result is enumerated.
            /// </summary>
            internal global::System.Collections.Generic.IEnumerable<global::Pelvilor.CalcController.IFemBayResults>
                TakeFourBays(global::Pelvilor.CalcController.IFemBaysResults bays) {
                return global::System.Linq.Enumerable.Take(bays.DataBay, 4);
            }

            /// <summary>
            /// Gives the same result as MaxSectionValueOfBay but caches its selector in
            /// SectionMaxBSelector, bound to ReadSectionValue3. The two methods therefore fill
            /// separate fields.
            /// </summary>
            internal float MaxSectionValueOfBayB(global::Pelvilor.CalcController.IFemBayResults bay) {
                global::System.Collections.Generic.IList<global::Pelvilor.CalcController.IFemSectionResults> sections = bay.Sections;
                global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                    float> selector = SectionMaxBSelector;
                if (selector == null) {

                    selector = new global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                        float>
                        (Instance.ReadSectionValue3);
                    SectionMaxBSelector = selector;
                }

                return global::System.Linq.Enumerable.Max(sections, selector);
            }

            internal float ReadSectionValue3(global::Pelvilor.CalcController.IFemSectionResults section) {
                return section.Values[0][2];
            }

            /// <summary>
            /// Gives the same deferred four-bay view as TakeFourBays. Unlike MinOfFirstFourBays
            /// nothing is copied, so a caller that enumerates the result twice reads DataBay twice.
            /// </summary>
            internal global::System.Collections.Generic.IEnumerable<global::Pelvilor.CalcController.IFemBayResults>
                TakeFourBaysB(global::Pelvilor.CalcController.IFemBaysResults bays) {
                return global::System.Linq.Enumerable.Take(bays.DataBay, 4);
            }

            /// <summary>
            /// Gives the same result as MinSectionValueOfBay, including the exception on empty
            /// Sections, but caches its selector in SectionMinBSelector, bound to
            /// ReadSectionValue4.
            /// </summary>
            internal float MinSectionValueOfBayB(global::Pelvilor.CalcController.IFemBayResults bay) {
                global::System.Collections.Generic.IList<global::Pelvilor.CalcController.IFemSectionResults> sections = bay.Sections;
                global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                    float> selector = SectionMinBSelector;
                if (selector == null) {

                    selector = new global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                        float>
                        (Instance.ReadSectionValue4);
                    SectionMinBSelector = selector;
                }

                return global::System.Linq.Enumerable.Min(sections, selector);
            }

            internal float ReadSectionValue4(global::Pelvilor.CalcController.IFemSectionResults section) {
                return section.Values[0][2];
            }

            /// <summary>
            /// Returns true when Uls is non-null and its situation is LSP, LSPVyhUp, LSPVyhDown or
            /// LSGSWVyhDown, with each test run only if the earlier ones failed. A null Uls gives
            /// false. IsUlsSituation2Or6 accepts only LSGSW and LSGSWVyhUp, so no single situation
            /// satisfies both methods.
            /// </summary>
            internal bool IsUlsSituationGroupB(global::Pelvilor.CalcController.IDangerousCombinationUlsSls
                combination) {
                global::Pelvilor.CalcController.IDangerousCombination lspUls = combination.Uls;
                bool isLsp;
                // A null ULS entry is treated as "not this situation" at every step, so the chain
                // falls through to false without throwing.
                if (lspUls == null) {

                    isLsp = false;
                } else {
                    isLsp = lspUls.LoadSituation == global::Pelvilor.DataModel.Purlins.LoadSituationType.LSP;
                }

                if (!isLsp) {
                    global::Pelvilor.CalcController.IDangerousCombination lspUpUls = combination.Uls;
                    bool isLspUp;
                    if (lspUpUls == null) {
                        isLspUp = false;
                    } else {
                        isLspUp = lspUpUls.LoadSituation == global::Pelvilor.DataModel.Purlins.LoadSituationType.LSPVyhUp;
                    }

                    if (!isLspUp) {
                        global::Pelvilor.CalcController.IDangerousCombination lspDownUls = combination.Uls;
                        bool isLspDown;
                        if (lspDownUls == null) {
                            isLspDown = false;
                        } else {
                            isLspDown = lspDownUls.LoadSituation == global::Pelvilor.DataModel.Purlins.LoadSituationType.LSPVyhDown;
                        }

                        // Last candidate, LSGSWVyhDown; its comparison is returned directly as the
                        // method result.
                        if (!isLspDown) {
                            global::Pelvilor.CalcController.IDangerousCombination lsgswDownUls = combination.Uls;
                            if (lsgswDownUls == null) {
                                return false;
                            }

                            return lsgswDownUls.LoadSituation == global::Pelvilor.DataModel.Purlins.LoadSituationType.LSGSWVyhDown;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// Returns the same magnitude as AbsMomentValue1, for example 3.2 for an M of -3.2.
            /// </summary>
            internal double AbsMomentValue4(global::Pelvilor.CalcController.Checks.SectionForces forces) {
                return global::System.Math.Abs(forces.M);
            }

            internal double AbsMomentValue5(global::Pelvilor.CalcController.Checks.SectionForces forces) {
                return global::System.Math.Abs(forces.M);
            }

            internal double AbsMomentValue6(global::Pelvilor.CalcController.Checks.SectionForces forces) {
                return global::System.Math.Abs(forces.M);
            }

            /// <summary>
            /// Rejects exactly two values, LSGSWVyhDown and LSGSWVyhUp. Every other situation
            /// returns true, including LSGSW.
            /// </summary>
            internal bool IsNotFiveOrSix(global::Pelvilor.DataModel.Purlins.LoadSituationType
                situation) {
                return
                    situation != global::Pelvilor.DataModel.Purlins.LoadSituationType.LSGSWVyhDown &&
                    situation !=
                    global::Pelvilor.DataModel.Purlins.LoadSituationType.LSGSWVyhUp;
            }

            /// <summary>
            /// Returns DataBay itself without Take, so unlike TakeFourBays every bay is included
            /// and no wrapper sequence is created.
            /// </summary>
            internal global::System.Collections.Generic.IEnumerable<global::Pelvilor.CalcController.IFemBayResults>
                AllBays(global::Pelvilor.CalcController.IFemBaysResults bays) {
                return bays.DataBay;
            }

            /// <summary>
            /// Finds both the largest and the smallest Values[0][2] over the bay's sections, each
            /// with its own cached selector, then passes the pair to MathHelper.MaxAbs. For
            /// sections holding 3 and -7, maxValue is 3 and minValue is -7. Sections is enumerated
            /// twice, and an empty list throws at the first Max.
            /// </summary>
            internal float MaxAbsOfBaySections(global::Pelvilor.CalcController.IFemBayResults bay) {
                // Uses the ?? assignment form to fill SectionMaxCSelector on first use, bound to
                // ReadSectionValue5.
                float maxValue = global::System.Linq.Enumerable.Max(bay.Sections, SectionMaxCSelector ?? (SectionMaxCSelector = new global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                    float>(Instance.ReadSectionValue5)));
                global::System.Collections.Generic.IList<global::Pelvilor.CalcController.IFemSectionResults> sections = bay.Sections;
                global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                    float> minSelector = SectionMinCSelector;
                // Fills SectionMinCSelector on first use, bound to ReadSectionValue6; this is the
                // same pattern as the line above, written out in full.
                if (minSelector == null) {

                    minSelector = new global::System.Func<global::Pelvilor.CalcController.IFemSectionResults,
                        float>
                        (Instance.ReadSectionValue6);
                    SectionMinCSelector = minSelector;
                }

                float minValue = global::System.Linq.Enumerable.Min(sections, minSelector);
                // MaxAbs works in double here, and the cast narrows its result back to float to
                // match the other section readers.
                return (float)global::Pelvilor.Common.Helpers.MathHelper.MaxAbs(maxValue, minValue);
            }

            /// <summary>
            /// Reads the same element as ReadSectionValue1, used for the max pass of
            /// MaxAbsOfBaySections.
            /// </summary>
            internal float ReadSectionValue5(global::Pelvilor.CalcController.IFemSectionResults section) {
                return section.Values[0][2];
            }

            /// <summary>
            /// Reads the same element, used for the min pass of MaxAbsOfBaySections.
            /// </summary>
            internal float ReadSectionValue6(global::Pelvilor.CalcController.IFemSectionResults section) {
                return section.Values[0][2];
            }

            /// <summary>
            /// Takes C1D from the ProfileResult half of the pair and ignores the
            /// NegativeDeflectionInfo half, as ReadC2D to ReadC7D do for their own fields.
            /// </summary>
            internal double ReadC1D((global::Pelvilor.CalcController.Checks.ProfileResult,
                global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo) pair) {
                return pair.Item1.C1D;
            }

            internal double ReadC2D((global::Pelvilor.CalcController.Checks.ProfileResult,
                global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo) pair) {
                return pair.Item1.C2D;
            }

            internal double ReadC3D((global::Pelvilor.CalcController.Checks.ProfileResult,
                global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo) pair) {
                return pair.Item1.C3D;
            }

            internal double ReadC4D((global::Pelvilor.CalcController.Checks.ProfileResult,
                global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo) pair) {
                return pair.Item1.C4D;
            }

            internal double ReadC5D((global::Pelvilor.CalcController.Checks.ProfileResult,
                global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo) pair) {
                return pair.Item1.C5D;
            }

            internal double ReadC6D((global::Pelvilor.CalcController.Checks.ProfileResult,
                global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo) pair) {
                return pair.Item1.C6D;
            }

            internal double ReadC7D((global::Pelvilor.CalcController.Checks.ProfileResult,
                global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo) pair) {
                return pair.Item1.C7D;
            }

            /// <summary>
            /// Drops the string key and keeps the ProfileChars. ProfileOfEntryB does the same, so a
            /// Select over a dictionary with either method yields its values in enumeration order.
            /// </summary>
            internal global::Pelvilor.DataModel.Profiles.ProfileChars ProfileOfEntry(global::System.Collections.Generic.KeyValuePair<
                    string,
                    global::Pelvilor.DataModel.Profiles.ProfileChars> entry) {
                return entry.Value;
            }

            /// <summary>
            /// Strict comparison on the seventh entry of Values: exactly 0.143 is rejected and
            /// 0.1431 is accepted. A Values with fewer than seven entries throws an index error.
            /// </summary>
            internal bool IsInertiaAboveLimit(global::Pelvilor.DataModel.Profiles.ProfileChars profile) {
                return profile.Values[6] > 0.143;
            }

            /// <summary>
            /// Matches reactions whose TypeOfLoadCase is SW; IsTypeZeroCaseB applies the identical
            /// test.
            /// </summary>
            internal bool IsTypeZeroCaseA(global::Pelvilor.CalcController.Checks.LoadCasesReaction3D reaction) {
                return reaction.TypeOfLoadCase == global::Pelvilor.DataModel.TypeOfLoadCase.SW;
            }

            internal bool IsTypeZeroCaseB(global::Pelvilor.CalcController.Checks.LoadCasesReaction3D reaction) {
                return reaction.TypeOfLoadCase == global::Pelvilor.DataModel.TypeOfLoadCase.SW;
            }

            /// <summary>
            /// Forwards to InputParams.CalculateLoading with null as its only argument, so the
            /// delegate form needs nothing but the input.
            /// </summary>
            internal global::Pelvilor.CalcController.Checks.LoadingResult CalculateLoading(global::Pelvilor.CalcController.Checks.InputParams input) {
                return input.CalculateLoading(null);
            }

            internal global::Pelvilor.DataModel.Profiles.ProfileChars ProfileOfEntryB(global::System.Collections.Generic.KeyValuePair<
                    string,
                    global::Pelvilor.DataModel.Profiles.ProfileChars> entry) {
                return entry.Value;
            }

            /// <summary>
            /// Returns the first half of the pair; NegDeflectionOf returns the second half.
            /// </summary>
            internal global::Pelvilor.CalcController.Checks.ProfileResult ProfileResultOf((global::Pelvilor.CalcController.Checks.ProfileResult,
                global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo) pair) {
                return pair.Item1;
            }

            internal global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo
                NegDeflectionOf((global::Pelvilor.CalcController.Checks.ProfileResult,
                    global::Pelvilor.CalcController.Checks.NegativeDeflectionInfo)
                pair) {
                return pair.Item2;
            }
        }
    }
}
