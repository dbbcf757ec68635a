/*
 * Builds the load cases and the three combination groups (ULS, SLS and accidental) used by a
 * purlin check. BuildCombinations drives the process. For each group it may first try a user file
 * through GetCombinations, and otherwise it falls back to the static builders. Those builders fill
 * lists of Combination entries, adding weighted load cases one by one through
 * AddLoadCaseWeightedCoefficient. One integer counter passes by ref through every built-in builder
 * in the order ULS, SLS, accidental, so built entries get their Index in that order. The structure
 * argument picks between variants of a few entries and decides whether the seismic accidental
 * entries are added.
 */
using System.Collections.Generic;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common.Combinations;
using Pelvilor.DataModel;
using CombinationType = Pelvilor.DataModel.Purlins.CombinationType;
using LoadSituationType = Pelvilor.DataModel.Purlins.LoadSituationType;

namespace PurlinChecks
{
    /// <summary>
    /// Supplies CombinationFactory with a purlin-specific BuildCombinations. Every other member is
    /// static and the class keeps no instance state, so the public builders can also be called on
    /// their own. Each of them advances whatever counter the caller hands in.
    /// </summary>
    internal class CombinationsBuilder : CombinationFactory
    {
        /// <summary>
        /// Assembles the result in a fixed order: load cases, stored settings, report settings,
        /// then the ULS, SLS and accidental groups. When userCombinations is true, each group first
        /// tries a user file, and a group read from that file replaces the built-in one whole. A
        /// missing or unreadable file falls back to the built-in list. When userCombinations is
        /// false, no file is touched. Each group is decided on its own, so one result can mix a
        /// file-based ULS group with built-in SLS and accidental groups.
        /// </summary>
        internal override CombinationsAndLoadCases BuildCombinations(CountryCode countryCode, LoadCaseSettings loadCaseSettings, CombinationStructure combinationStructure, CombinationsFormula combinationType, bool userCombinations)
        {
            // The built-in paths call AddRange on CombinationsULS, CombinationsSLS and
            // CombinationsAccidental of this fresh object. Those groups and their Combinations
            // lists must therefore exist once it is constructed, because nothing in this method
            // creates them.
            var combinations = new CombinationsAndLoadCases();

            //loadcases
            combinations.LoadCases = CreateLoadCases(countryCode, loadCaseSettings);

            // Stored on the result as given. The same value also goes into every user-file lookup
            // and picks the structure-dependent entry variants in the builders.
            combinations.CombinationStructure = combinationStructure;
            // The group branches below test this stored property, not the parameter, so it has to
            // be set before any of them run.
            combinations.UserCombinations = userCombinations;

            // Both report settings are set on every call, whether or not user combinations are
            // enabled or found. The built-in settings use Vylistovane and the user settings use
            // KritickaKombinaceStrana.
            combinations.CombinationReportSettings = new CombinationReportSettings {ReportType = ReportTypeEnum.Vylistovane};
            combinations.CombinationReportSettingsUser = new CombinationReportSettings {ReportType = ReportTypeEnum.KritickaKombinaceStrana};

            // The counter is shared by the ULS, SLS and accidental builders and passed by ref, so
            // Index runs on without gaps across every built-in group. With the e610 set the
            // 7 ULS entries take 1..7, SLS takes 8..14 and accidental takes 15..21, or 15..25 for
            // MainPurlin. With the EC set, formula one takes 1..3, formula two takes 4..10, SLS
            // takes 11..17 and accidental takes 18..24, or 18..28 for MainPurlin. A group loaded
            // from a user file does not advance the counter, so the built-in groups after it start
            // lower.
            var combType = 1;

            // Only e610 selects the standard ULS set. Every other formula value falls
            // through to the two-formula EC set.
            if (combinationType == CombinationsFormula.e610)
            {
                //ULS
                if (combinations.UserCombinations)
                {
                    // A null result here covers two cases: no file at all, or a file that could
                    // not be read as a CombinationsDataTemplate. Either way the built-in e610 set
                    // is used instead.
                    var combData = GetCombinations(combinationStructure, CombinationGroup.ULS, countryCode);

                    // A loaded group is assigned whole, replacing the group object made by the
                    // constructor, and the counter is not touched. In that case the built-in SLS
                    // entries start their Index at 1.
                    if (combData != null)
                        combinations.CombinationsULS = combData.Combinations;
                    else
                        SetCombinationsULS(combinationStructure, combinations, ref combType);
                }
                else
                    SetCombinationsULS(combinationStructure, combinations, ref combType);
            }
            else
            {
                // The EC branch repeats the same file lookup, and only the fallback builder
                // differs. The lookup receives no formula value, so e610 and every other formula
                // ask for the ULS user file with identical arguments.
                if (combinations.UserCombinations)
                {
                    var combData = GetCombinations(combinationStructure, CombinationGroup.ULS, countryCode);

                    // With no usable file, both EC formula lists are built. This advances the
                    // counter by ten (three plus seven) before the SLS group starts.
                    if (combData != null)
                        combinations.CombinationsULS = combData.Combinations;
                    else
                        SetCombinationsULS_EC(combinationStructure, combinations, ref combType);
                }
                else
                    SetCombinationsULS_EC(combinationStructure, combinations, ref combType);
            }

            //SLS
            if (combinations.UserCombinations)
            {
                // The SLS group is looked up the same way whichever ULS set was chosen. The
                // formula argument has no effect on the SLS or accidental entries.
                var combData = GetCombinations(combinationStructure, CombinationGroup.SLS, countryCode);

                if (combData != null)
                    combinations.CombinationsSLS = combData.Combinations;
                else
                {
                    // CreateSlsCombinations returns six entries, so the counter moves on by six.
                    // For example, after the built-in e610 ULS set combType is 8, the SLS entries
                    // take Index 8 to 13, and combType is 14 on return.
                    List<Combination> combsSLS = CreateSlsCombinations(combinationStructure, ref combType);

                    // AddRange appends the built list to the group's existing Combinations list.
                    // Unlike the user-file path, this keeps the group object and its other
                    // properties.
                    combinations.CombinationsSLS.Combinations.AddRange(combsSLS);
                }
            }
            else
            {
                // Same built-in SLS path as the fallback above. With userCombinations false, no
                // file check is made at all.
                List<Combination> combsSLS = CreateSlsCombinations(combinationStructure, ref combType);

                combinations.CombinationsSLS.Combinations.AddRange(combsSLS);
            }

            //Accidental + seism
            if (combinations.UserCombinations)
            {
                // Accidental is decided last, so whether it comes from a file changes no other
                // group's Index values.
                var combData = GetCombinations(combinationStructure, CombinationGroup.Accidental, countryCode);

                if (combData != null)
                    combinations.CombinationsAccidental = combData.Combinations;
                else
                {
                    // The accidental builder returns seven entries, or eleven when
                    // combinationStructure is MainPurlin because four seismic entries are
                    // appended. For example, with ULS and SLS both built from the e610 set,
                    // combType arrives as 14 and the MainPurlin entries take Index 14 to 24.
                    List<Combination> combsAcc = CreateAccidentalCombinations(combinationStructure, ref combType);

                    combinations.CombinationsAccidental.Combinations.AddRange(combsAcc);
                }
            }
            else
            {
                // The ref counter is advanced here too, but nothing reads it after this point, so
                // its final value is dropped when the method returns.
                List<Combination> combsAcc = CreateAccidentalCombinations(combinationStructure, ref combType);

                combinations.CombinationsAccidental.Combinations.AddRange(combsAcc);
            }

            // The load cases on the result always come from CreateLoadCases, whichever source each
            // of the three groups used.
            return combinations;
        }

        /// <summary>
        ///     Return all available loadcases for current settings
        /// </summary>
        public static List<LoadCase> CreateLoadCases(CountryCode currentCountryCode, LoadCaseSettings lcSettings)
        {
            // Passes both arguments straight to CombinationGenerator.GenerateDefaultLoadCasesP and
            // returns its list as is. The builders in this class refer to load cases only by
            // TypeOfLoadCase, never by items of this list.
            return CombinationGenerator.GenerateDefaultLoadCasesP(currentCountryCode, lcSettings);
        }

        /// <summary>
        /// Builds the standard ULS set and stamps the group with e610. The formula is set
        /// only on this built-in path; a loaded user group keeps whatever its file held.
        /// </summary>
        private static void SetCombinationsULS(CombinationStructure combinationStructure, CombinationsAndLoadCases combinations, ref int combType)
        {
            // The seven standard entries are built before the ULS group is touched, so the counter
            // has already moved on by seven when anything is added.
            List<Combination> combsULS = CreateStandardUlsCombinations(combinationStructure, ref combType);

            // Appends to the ULS group's existing list rather than replacing the group object.
            combinations.CombinationsULS.Combinations.AddRange(combsULS);
            combinations.CombinationsULS.CombinationsFormula = CombinationsFormula.e610;
        }

        /// <summary>
        /// Both EC formulas go into the same ULS group, with formula one first, so formula-two
        /// Index values follow on after it. The group formula is set once, to e610ab, and
        /// covers both lists.
        /// </summary>
        private static void SetCombinationsULS_EC(CombinationStructure combinationStructure, CombinationsAndLoadCases combinations, ref int combType)
        {
            // Worked example: with combType 1 on entry, formula one takes Index 1 to 3 and leaves
            // 4. Formula two then takes 4 to 10 and leaves 11 for the SLS builder.
            List<Combination> combs = CreateFormulaOneUlsCombinations(combinationStructure, ref combType);
            combinations.CombinationsULS.Combinations.AddRange(combs);
            // The stamp is a single group-level property, so setting it between the two AddRange
            // calls gives the same result as setting it after both.
            combinations.CombinationsULS.CombinationsFormula = CombinationsFormula.e610ab;

            List<Combination> combs2 = CreateFormulaTwoUlsCombinations(combinationStructure, ref combType);
            combinations.CombinationsULS.Combinations.AddRange(combs2);
        }

        /// <summary>
        /// Returns the user-defined group for one structure, group and country, or null. Null is
        /// the only failure signal. A missing file, an exception while reading, and a file that
        /// holds a different type all produce null. The callers then use the built-in builders
        /// without reporting anything.
        /// </summary>
        private static CombinationsDataTemplate GetCombinations(CombinationStructure combinationStructure, CombinationGroup combinationGroup, Pelvilor.DataModel.CountryCode countryCode)
        {
            //path
            var combinationPath = CombinationHelper.GetUserCombinationFileName(combinationStructure, combinationGroup, countryCode);

            // File.Exists returns false rather than throwing for a null, empty or inaccessible
            // path. A bad path from the helper therefore also leads to the built-in fallback.
            if (!System.IO.File.Exists(combinationPath))
                return null;

            // The try covers both the read and the cast. A file removed after the Exists check, a
            // malformed file and a file holding another type all end in the catch.
            try
            {
                // The explicit cast throws InvalidCastException for another object type, and the
                // catch turns that into null. A null coming back from the serializer passes
                // through the cast and is returned as null as well.
                var ciComb = (CombinationsDataTemplate) Pelvilor.Common.Helpers.ModuleSerializer.DeSerializeObject(combinationPath, typeof(CombinationsDataTemplate));                

                return ciComb;
            }
            catch (System.Exception)
            {
                // Every exception type is caught, so callers cannot tell a corrupt file from an
                // absent one. Both go to the built-in list.
                return null;
            }
        }

        /// <summary>
        ///     Creates uls combinations
        /// </summary>
        public static List<Combination> CreateStandardUlsCombinations(CombinationStructure combinationStructure, ref int combId)
        {
            // Builds the e610 ULS list in the fixed order Id 1 to 7. Exactly seven entries are
            // added on every call, so combId always grows by seven. Only the content and structure
            // of Id 5 depend on combinationStructure.
            var combinations = new List<Combination>();

            // Each entry takes the current counter as its Index and then increments it, while Id
            // only numbers the entry inside this builder. CombinationStructure is fixed per entry
            // and does not follow the argument, so the Spacer and Stabilized entries are built
            // even when the argument is MainPurlin.
            Combination cb = new Combination
            {
                Id = 1,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultULS,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.UDP,
                LoadSituationHorizontal = LoadSituationType.UDP,
            };
            // Load cases are appended in call order with no duplicate check. The order of these
            // calls is therefore the order in which the entry lists its cases.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply1);
            // In Id 1 the wind pressure cases WPr, WPw and PWP take Multiply5, while every
            // other case takes Multiply1.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply5);
            combinations.Add(cb);

            // The Spacer entry flips the pattern of Id 1. Here SN1, SN2 and PSN
            // take Multiply5, and WPr, WPw and PWP take Multiply1.
            cb = new Combination
            {
                Id = 2,
                Index = combId++,
                CombinationFormula = CombinationFormula.DefaultULS,
                CombinationStructure = CombinationStructure.Spacer,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.UDP,
                LoadSituationHorizontal = LoadSituationType.UDP,
            };
            // Same twelve load cases as Id 1, listed with the wind cases before the snow cases.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply1);
            combinations.Add(cb);

            // A degraded vertical situation goes with WUr and PWU. The snow
            // cases, PAL and PSN are left out of this entry.
            cb = new Combination
            {
                Id = 3,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultULS,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.WUPL,
                LoadSituationHorizontal = LoadSituationType.UDP,
            };
            // SW, DLr, DLw and PDL take Multiply32 here instead of Multiply1, and AL is left out
            // along with the cases already named above.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply1);
            combinations.Add(cb);

            // This is Id 1 with a degraded horizontal situation. That is why WPw is
            // swapped for WUw.
            cb = new Combination
            {
                Id = 4,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultULS,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.UDP,
                LoadSituationHorizontal = LoadSituationType.WUPL,
            };
            // Apart from WUw replacing WPw, every factor matches Id 1 case for case, with WUw
            // taking the Multiply5 that WPw had.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply5);
            combinations.Add(cb);

            // Only MainPurlin takes the first variant. Spacer, Stabilized, PuffPurlin and any
            // other value get the PuffPurlin variant, which still uses Id 5 and takes one Index,
            // so the count stays at seven either way.
            if (combinationStructure == CombinationStructure.MainPurlin)
            {
                cb = new Combination
                {
                    Id = 5,
                    Index = combId++,
                    CombinationFormula = CombinationFormula.DefaultULS,
                    CombinationStructure = CombinationStructure.MainPurlin,
                    CombinationType = CombinationType.ULS,
                    LoadSituation = LoadSituationType.UDP,
                    LoadSituationHorizontal = LoadSituationType.WUPL,
                };
                // Factors mirror the Spacer entry Id 2, with the snow cases on Multiply5 and the
                // wind cases on Multiply1, and WUw in place of WPw.
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply1);
                combinations.Add(cb);
            }
            else
            {
                // The PuffPurlin variant omits WPr and uses PWU where the
                // MainPurlin variant uses PWP.
                cb = new Combination
                {
                    Id = 5,
                    Index = combId++,
                    CombinationFormula = CombinationFormula.DefaultULS,
                    CombinationStructure = CombinationStructure.PuffPurlin,
                    CombinationType = CombinationType.ULS,
                    LoadSituation = LoadSituationType.UDP,
                    LoadSituationHorizontal = LoadSituationType.WUPL,
                };
                // Eleven load cases, against twelve in the MainPurlin variant. Every case the two
                // variants share has the same factor, and PWU takes the Multiply1 that PWP has
                // there.
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply1);
                combinations.Add(cb);
            }

            // Both situations are degraded here, so both WUr and WUw
            // are used.
            cb = new Combination
            {
                Id = 6,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultULS,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.WUPL,
                LoadSituationHorizontal = LoadSituationType.WUPL,
            };
            // Same cases and factors as Id 3, with WUw in place of WPw.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply1);
            combinations.Add(cb);

            // Id 7 is the only standard entry built for Stabilized and the only one with the IL
            // and PIL cases. It has no snow or wind cases.
            cb = new Combination
            {
                Id = 7,
                Index = combId++,
                CombinationFormula = CombinationFormula.DefaultULS,
                CombinationStructure = CombinationStructure.Stabilized,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.UDP,
                LoadSituationHorizontal = LoadSituationType.UDP,
            };
            // All fourteen load cases in this entry take Multiply1.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILh, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILab, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILcd, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILe, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PIL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILab, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILcd, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILe, Multiply.Multiply1);
            combinations.Add(cb);

            // A new list is created on every call, so the caller can append it to a group without
            // copying.
            return combinations;
        }

        /// <summary>
        ///     Creates sls combinations
        /// </summary>
        public static List<Combination> CreateSlsCombinations(CombinationStructure combinationStructure, ref int combId)
        {
            // Builds six SLS entries on every call. Four vertical-deflection entries, Id 1 to 4,
            // come first, followed by two horizontal PuffPurlin entries that restart Id at 1 and
            // 2. Index stays unique through the shared counter, while Id alone repeats within the
            // returned list.
            var combinations = new List<Combination>();

            // Vertical SLS entries set only LoadSituation, and horizontal ones set only
            // LoadSituationHorizontal. The other situation keeps whatever default a new
            // Combination gives it.
            Combination cb = new Combination
            {
                Id = 1,
                Index = combId++,
                CombinationFormula = CombinationFormula.DefaultSLS,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationType = CombinationType.SLS,
                LoadSituation = LoadSituationType.UDP,
                DeflectionDirection = DeflectionDirection.Vertical,
            };
            // Every case here takes Multiply32 except the wind pair WPr and PWP, which take
            // Multiply4. WPw is not part of any vertical SLS entry.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply4);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply4);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 2,
                Index = combId++,
                CombinationFormula = CombinationFormula.DefaultSLS,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationType = CombinationType.SLS,
                LoadSituation = LoadSituationType.UDP,
                DeflectionDirection = DeflectionDirection.Vertical,
            };
            // Mirror of Id 1: SN1, SN2 and PSN take Multiply4, and WPr and PWP go up to
            // Multiply32.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply4);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply4);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply4);
            combinations.Add(cb);

            // The WUPL entry holds only SW, DLr, DLw, WUr, PDL and PWU, all on Multiply32.
            cb = new Combination
            {
                Id = 3,
                Index = combId++,
                CombinationFormula = CombinationFormula.DefaultSLS,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationType = CombinationType.SLS,
                LoadSituation = LoadSituationType.WUPL,
                DeflectionDirection = DeflectionDirection.Vertical,
            };
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply32);
            combinations.Add(cb);

            // Stabilized vertical entry with the same fourteen cases as the standard ULS Id 7,
            // each on Multiply32.
            cb = new Combination
            {
                Id = 4,
                Index = combId++,
                CombinationFormula = CombinationFormula.DefaultSLS,
                CombinationStructure = CombinationStructure.Stabilized,
                CombinationType = CombinationType.SLS,
                LoadSituation = LoadSituationType.UDP,
                DeflectionDirection = DeflectionDirection.Vertical,
            };
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILh, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILab, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILcd, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILe, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PIL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILab, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILcd, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILe, Multiply.Multiply32);
            combinations.Add(cb);

            // Horizontal entries carry only two load cases each and use
            // DeflectionDirection.Horizontal. LoadSituation is not set on them.
            cb = new Combination
            {
                Id = 1,
                Index = combId++,
                CombinationFormula = CombinationFormula.DefaultSLS,
                CombinationStructure = CombinationStructure.PuffPurlin,
                CombinationType = CombinationType.SLS,
                LoadSituationHorizontal = LoadSituationType.UDP,
                DeflectionDirection = DeflectionDirection.Horizontal,
            };
            // WPw pairs with PWP, both on Multiply32.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply32);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 2,
                Index = combId++,
                CombinationFormula = CombinationFormula.DefaultSLS,
                CombinationStructure = CombinationStructure.PuffPurlin,
                CombinationType = CombinationType.SLS,
                LoadSituationHorizontal = LoadSituationType.WUPL,
                DeflectionDirection = DeflectionDirection.Horizontal,
            };
            // The degraded horizontal deflection pairs WUw with PWU, just
            // as the non-degraded entry pairs WPw with PWP.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply32);
            combinations.Add(cb);

            return combinations;
        }

        /// <summary>
        ///     Creates uls combinations of the first formula
        /// </summary>
        public static List<Combination> CreateFormulaOneUlsCombinations(CombinationStructure combinationStructure, ref int combId)
        {
            // Builds three formula-one entries on every call, Id 1 to 3, so combId grows by three.
            // No entry in this set uses WUr or a WUPL vertical situation.
            var combinations = new List<Combination>();

            // Unlike the standard set, Id 1 here is the Spacer entry. It puts every snow and wind
            // case on Multiply5 at once and keeps the remaining cases on Multiply1.
            Combination cb = new Combination
            {
                Id = 1,
                Index = combId++,
                CombinationStructure = CombinationStructure.Spacer,
                CombinationFormula = CombinationFormula.FormulaOneULS,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.UDP,
                LoadSituationHorizontal = LoadSituationType.UDP,
            };
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply5);
            combinations.Add(cb);

            // Same split as Id 5 of the standard set: MainPurlin gets its own variant, and every
            // other structure value gets the PuffPurlin one.
            if (combinationStructure == CombinationStructure.MainPurlin)
            {
                // All the wind and snow cases here, WPr, WUw, SN1, SN2, PSN and PWP, take
                // Multiply5 together.
                cb = new Combination
                {
                    Id = 2,
                    Index = combId++,
                    CombinationFormula = CombinationFormula.FormulaOneULS,
                    CombinationStructure = CombinationStructure.MainPurlin,
                    CombinationType = CombinationType.ULS,
                    LoadSituation = LoadSituationType.UDP,
                    LoadSituationHorizontal = LoadSituationType.WUPL,
                };
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply5);
                combinations.Add(cb);
            }
            else
            {
                // As in the standard set, the PuffPurlin variant drops WPr and uses
                // PWU instead of PWP.
                cb = new Combination
                {
                    Id = 2,
                    Index = combId++,
                    CombinationFormula = CombinationFormula.FormulaOneULS,
                    CombinationStructure = CombinationStructure.PuffPurlin,
                    CombinationType = CombinationType.ULS,
                    LoadSituation = LoadSituationType.UDP,
                    LoadSituationHorizontal = LoadSituationType.WUPL,
                };
                // PuffPurlin variant with eleven cases, in which WUw, SN1, SN2, PSN and PWU take
                // Multiply5.
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply5);
                combinations.Add(cb);
            }

            cb = new Combination
            {
                Id = 3,
                Index = combId++,
                CombinationFormula = CombinationFormula.FormulaOneULS,
                CombinationStructure = CombinationStructure.Stabilized,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.UDP,
                LoadSituationHorizontal = LoadSituationType.UDP,
            };
            // The IL and PIL cases take Multiply5 here, where the standard Id 7 uses Multiply1
            // throughout.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILh, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILab, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILcd, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILe, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PIL, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILab, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILcd, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILe, Multiply.Multiply5);
            combinations.Add(cb);

            return combinations;
        }

        /// <summary>
        ///     Creates uls combinations of the second formula
        /// </summary>
        public static List<Combination> CreateFormulaTwoUlsCombinations(CombinationStructure combinationStructure, ref int combId)
        {
            // Builds seven formula-two entries on every call, with the same Id layout, structures
            // and situations as the standard ULS set. SW, DLr, DLw, AL, PDL and PAL take Multiply3
            // wherever the standard set gives them Multiply1. The degraded vertical entries Id 3
            // and Id 6 match their standard counterparts apart from the formula.
            var combinations = new List<Combination>();

            Combination cb = new Combination
            {
                Id = 1,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.FormulaTwoULS,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.UDP,
                LoadSituationHorizontal = LoadSituationType.UDP,
            };
            // The wind-led factors of standard Id 1 are kept: WPr, WPw and PWP on Multiply5 and
            // the snow cases on Multiply1.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply5);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 2,
                Index = combId++,
                CombinationFormula = CombinationFormula.FormulaTwoULS,
                CombinationStructure = CombinationStructure.Spacer,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.UDP,
                LoadSituationHorizontal = LoadSituationType.UDP,
            };
            // Snow-led Spacer pattern: SN1, SN2 and PSN on Multiply5, the wind cases on Multiply1.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply1);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 3,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.FormulaTwoULS,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.WUPL,
                LoadSituationHorizontal = LoadSituationType.UDP,
            };
            // Same cases and factors as standard Id 3. Multiply3 does not appear in either
            // degraded vertical entry.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply1);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 4,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.FormulaTwoULS,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.UDP,
                LoadSituationHorizontal = LoadSituationType.WUPL,
            };
            // WPr, WUw and PWP on Multiply5, the snow cases on Multiply1.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply5);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply5);
            combinations.Add(cb);

            // The MainPurlin check again picks the Id 5 variant, and any other value yields the
            // PuffPurlin one.
            if (combinationStructure == CombinationStructure.MainPurlin)
            {
                cb = new Combination
                {
                    Id = 5,
                    Index = combId++,
                    CombinationFormula = CombinationFormula.FormulaTwoULS,
                    CombinationStructure = CombinationStructure.MainPurlin,
                    CombinationType = CombinationType.ULS,
                    LoadSituation = LoadSituationType.UDP,
                    LoadSituationHorizontal = LoadSituationType.WUPL,
                };
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply1);
                combinations.Add(cb);
            }
            else
            {
                cb = new Combination
                {
                    Id = 5,
                    Index = combId++,
                    CombinationFormula = CombinationFormula.FormulaTwoULS,
                    CombinationStructure = CombinationStructure.PuffPurlin,
                    CombinationType = CombinationType.ULS,
                    LoadSituation = LoadSituationType.UDP,
                    LoadSituationHorizontal = LoadSituationType.WUPL,
                };
                // PuffPurlin variant: WPr is absent and PWU takes the Multiply1 that PWP has in
                // the MainPurlin variant.
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply1);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply3);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply5);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply1);
                combinations.Add(cb);
            }

            cb = new Combination
            {
                Id = 6,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.FormulaTwoULS,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.WUPL,
                LoadSituationHorizontal = LoadSituationType.WUPL,
            };
            // Matches standard Id 6 case for case and factor for factor.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUr, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply1);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 7,
                Index = combId++,
                CombinationFormula = CombinationFormula.FormulaTwoULS,
                CombinationStructure = CombinationStructure.Stabilized,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.UDP,
                LoadSituationHorizontal = LoadSituationType.UDP,
            };
            // The IL and PIL cases keep Multiply1, and only the other six cases move to Multiply3.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILh, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILab, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILcd, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILe, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply3);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PIL, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILab, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILcd, Multiply.Multiply1);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILe, Multiply.Multiply1);
            combinations.Add(cb);

            return combinations;
        }

        /// <summary>
        ///     Creates Accidental combinations
        /// </summary>
        public static List<Combination> CreateAccidentalCombinations(CombinationStructure combinationStructure, ref int combId)
        {
            // The base entries are built first so they take the lower Index values, and the
            // seismic entries follow on the same counter.
            List<Combination> combinations = CreateAccidentalBaseCombinations(combinationStructure, ref combId);

            // Only MainPurlin gets the four seismic entries. For every other structure the result
            // is the seven base entries.
            if (combinationStructure == CombinationStructure.MainPurlin)
            {
                // This call sits inside the MainPurlin check, so its structure argument is
                // MainPurlin whenever it runs.
                List<Combination> combinationsSeizm = CreateAccidentalExtraCombinations(combinationStructure, ref combId);
                combinations.AddRange(combinationsSeizm);
            }

            return combinations;
        }

        /// <summary>
        ///     Creates basic Accidental combinations
        /// </summary>
        public static List<Combination> CreateAccidentalBaseCombinations(CombinationStructure combinationStructure, ref int combId)
        {
            // Builds seven accidental entries, Id 1 to 7, with the same structures as the standard
            // ULS set and the same load cases per Id, except that Id 7 drops DLw. Situations are
            // the Fire ones, the formula is DefaultAccidental, and the factors come only from
            // Multiply32, Multiply16 and Multiply8. CombinationType stays ULS on every entry built
            // here.
            var combinations = new List<Combination>();

            Combination cb = new Combination
            {
                Id = 1,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultAccidental,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.FireUDP,
                LoadSituationHorizontal = LoadSituationType.FireUDP,
            };
            // The entries that take Multiply5 in the standard ULS Id 1 take Multiply16 here.
            // AL, SN1, SN2, PAL and PSN take Multiply8.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply16);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 2,
                Index = combId++,
                CombinationStructure = CombinationStructure.Spacer,
                CombinationFormula = CombinationFormula.DefaultAccidental,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.FireUDP,
                LoadSituationHorizontal = LoadSituationType.FireUDP,
            };
            // Spacer pattern again: SN1, SN2 and PSN on Multiply16, while AL, PAL and the wind
            // cases take Multiply8.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply16);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 3,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultAccidental,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.FireWUPL,
                LoadSituationHorizontal = LoadSituationType.FireUDP,
            };
            // A degraded vertical situation again goes with WUr and PWU, and
            // every variable case takes Multiply8.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUr, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply8);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 4,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultAccidental,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.FireUDP,
                LoadSituationHorizontal = LoadSituationType.FireWUPL,
            };
            // Where standard Id 4 uses Multiply5 (WPr, WUw and PWP), this entry uses Multiply16.
            // AL, SN1, SN2, PAL and PSN take Multiply8.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply16);
            combinations.Add(cb);

            // Same MainPurlin split as in the other builders, and one Index is taken either way.
            if (combinationStructure == CombinationStructure.MainPurlin)
            {
                cb = new Combination
                {
                    Id = 5,
                    Index = combId++,
                    CombinationStructure = CombinationStructure.MainPurlin,
                    CombinationFormula = CombinationFormula.DefaultAccidental,
                    CombinationType = CombinationType.ULS,
                    LoadSituation = LoadSituationType.FireUDP,
                    LoadSituationHorizontal = LoadSituationType.FireWUPL,
                };
                // SN1, SN2 and PSN take Multiply16, while AL, WPr, WUw, PAL and PWP take
                // Multiply8.
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply8);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply8);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply8);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply16);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply16);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply8);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply8);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply16);
                combinations.Add(cb);
            }
            else
            {
                // The PuffPurlin accidental variant keeps both PAL and PWU and omits
                // WPr.
                cb = new Combination
                {
                    Id = 5,
                    Index = combId++,
                    CombinationStructure = CombinationStructure.PuffPurlin,
                    CombinationFormula = CombinationFormula.DefaultAccidental,
                    CombinationType = CombinationType.ULS,
                    LoadSituation = LoadSituationType.FireUDP,
                    LoadSituationHorizontal = LoadSituationType.FireWUPL,
                };
                // SN1, SN2 and PSN take Multiply16, and AL, WUw, PAL and PWU take Multiply8.
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply8);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply8);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN1, Multiply.Multiply16);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SN2, Multiply.Multiply16);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply8);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply8);
                AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PSN, Multiply.Multiply16);
                combinations.Add(cb);
            }

            cb = new Combination
            {
                Id = 6,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultAccidental,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.FireWUPL,
                LoadSituationHorizontal = LoadSituationType.FireWUPL,
            };
            // Both Fire situations are degraded here. WUr, WUw and PWU all take Multiply8, and the
            // remaining cases take Multiply32.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUr, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWU, Multiply.Multiply8);
            combinations.Add(cb);

            // Stabilized fire entry: the IL and PIL cases take Multiply16, while AL and PAL take
            // Multiply8.
            cb = new Combination
            {
                Id = 7,
                Index = combId++,
                CombinationStructure = CombinationStructure.Stabilized,
                CombinationFormula = CombinationFormula.DefaultAccidental,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.FireUDP,
                LoadSituationHorizontal = LoadSituationType.FireUDP,
            };
            // The Stabilized accidental entry has no DLw case, only AL.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILh, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILab, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILcd, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.ILe, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PIL, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILab, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILcd, Multiply.Multiply16);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PILe, Multiply.Multiply16);
            combinations.Add(cb);

            return combinations;
        }

        /// <summary>
        ///     Creates seismic Accidental combinations
        /// </summary>
        public static List<Combination> CreateAccidentalExtraCombinations(CombinationStructure combinationStructure, ref int combId)
        {
            // Builds the four seismic entries, all MainPurlin, in this order on every call. Id 1
            // pairs ACEXSF with SAd1, Id 2 pairs ACEXSD with SAd2, and Id 3 and Id 4 repeat those
            // pairs with WUw in place of WPw. Id restarts at 1, so the joined accidental list
            // holds Ids 1 to 4 twice, and only Index tells those entries apart.
            var combinations = new List<Combination>();

            Combination cb = new Combination
            {
                Id = 1,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultAccidental,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.ACEXSF,
                LoadSituationHorizontal = LoadSituationType.ACEXSF,
            };
            // No snow case appears in any seismic entry. AL and PAL take Multiply32 here rather
            // than the Multiply8 of the fire entries, and the wind cases take Multiply8.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SAd1, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply8);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 2,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultAccidental,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.ACEXSD,
                LoadSituationHorizontal = LoadSituationType.ACEXSD,
            };
            // Differs from Id 1 only in the ACEXSD situations and in SAd2 replacing SAd1.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SAd2, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPw, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply8);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 3,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultAccidental,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.ACEXSF,
                LoadSituationHorizontal = LoadSituationType.ACEXSF,
            };
            // Same as Id 1 with WUw in place of WPw. PWP stays in the entry, and both situations
            // remain ACEXSF.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SAd1, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply8);
            combinations.Add(cb);

            cb = new Combination
            {
                Id = 4,
                Index = combId++,
                CombinationStructure = CombinationStructure.MainPurlin,
                CombinationFormula = CombinationFormula.DefaultAccidental,
                CombinationType = CombinationType.ULS,
                LoadSituation = LoadSituationType.ACEXSD,
                LoadSituationHorizontal = LoadSituationType.ACEXSD,
            };
            // Same as Id 2 with WUw in place of WPw, keeping PWP and the ACEXSD situations.
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SW, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLr, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.DLw, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.AL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.SAd2, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WPr, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.WUw, Multiply.Multiply8);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PDL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PAL, Multiply.Multiply32);
            AddLoadCaseWeightedCoefficient(cb, TypeOfLoadCase.PWP, Multiply.Multiply8);
            combinations.Add(cb);

            return combinations;
        }

        /// <summary>
        /// Wraps one load case type and factor into a LoadCaseInCombination and appends it to the
        /// entry's LoadCases list. It relies on that list already existing on every new Combination
        /// and adds without looking for an earlier entry of the same type. It returns nothing, so
        /// every builder above relies on its own call order for the order of cases.
        /// </summary>
        private static void AddLoadCaseWeightedCoefficient(Combination combination, TypeOfLoadCase typeOfLoadCase, Multiply multiply)
        {
            var loadCase = new LoadCaseInCombination(typeOfLoadCase, multiply);
            combination.LoadCases.Add(loadCase);
        }
    }
}
