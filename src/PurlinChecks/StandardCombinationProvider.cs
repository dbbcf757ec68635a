/*
 * Builds the load cases and the ULS and SLS load combinations used by the purlin checks.
 * BuildCombinations creates one CombinationsAndLoadCases object and fills its load cases from
 * CombinationGenerator. It then fills the ULS list and after that the SLS list. Each list comes
 * either from a user template file found under the local application data folder, or from the
 * fixed lists that CreateUlsCombinations and CreateSlsCombinations build. One integer counter,
 * passed by reference, runs through both builders, so generated combinations get consecutive Index
 * values across ULS and SLS. The class keeps no state, and every helper is static.
 */
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using System;
using System.Collections.Generic;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common;
using System.IO;
using Pelvilor.Common.Helpers;

namespace PurlinChecks
{
    /// <summary>
    /// Implementation of CombinationFactory with no fields, so the override and the static helpers
    /// depend only on their arguments, on the template files on disk and on the index counter they
    /// are handed.
    /// </summary>
    internal class StandardCombinationProvider : CombinationFactory
    {
        /// <summary>
        /// There is nothing to initialise, since the class has no fields; this constructor only
        /// lets callers create the instance that BuildCombinations is called on.
        /// </summary>
        public StandardCombinationProvider() { }

        /// <summary>
        /// Returns a new CombinationsAndLoadCases on every call. With useUserCombinations set, ULS
        /// and SLS each try their own template (USER_ULS or USER_SLS) and fall back to generation
        /// only when that template is not found. The two choices are made separately, so a run may
        /// pair a user ULS list with generated SLS combinations or the reverse. countryCode and
        /// loadCaseSettings only affect the load cases.
        /// </summary>
        internal override Pelvilor.DataModel.CombinationsAndLoadCases BuildCombinations(CountryCode countryCode, Pelvilor.CalcController.Combinations.LoadCaseSettings loadCaseSettings, 
            CombinationStructure combinationStructure, 
            CombinationsFormula combinationsULS, bool useUserCombinations)
        {
            Pelvilor.DataModel.CombinationsAndLoadCases combinationsAndLoadCases = null;

            if (combinationsAndLoadCases == null)
            {
                // The result is built from scratch, so nothing from an earlier call is reused or
                // changed.
                combinationsAndLoadCases = new Pelvilor.DataModel.CombinationsAndLoadCases();
                // Load cases come from the default generator for the given country and settings.
                // Combinations below refer to load cases only through a TypeOfLoadCase value
                // paired with a Multiply value, so this list and the combinations are built
                // separately.
                combinationsAndLoadCases.LoadCases = GetLoadCases(countryCode, loadCaseSettings);

                // The structure and the user flag are stored as passed. If a template is not found
                // and generated combinations are used instead, UserCombinations still holds true,
                // so that flag alone does not tell which source filled the lists.
                combinationsAndLoadCases.CombinationStructure = combinationStructure;
                combinationsAndLoadCases.UserCombinations = useUserCombinations;

                // Two report settings are attached whatever the user flag is: Detail for the
                // standard report and Detail_User for the user variant.
                combinationsAndLoadCases.CombinationReportSettings = new Pelvilor.DataModel.CombinationReportSettings() { ReportType = ReportTypeEnum.Detail };
                combinationsAndLoadCases.CombinationReportSettingsUser = new Pelvilor.DataModel.CombinationReportSettings() { ReportType = ReportTypeEnum.Detail_User };

                // Counter for the Index of generated combinations, starting at 1 and passed by
                // reference so SLS numbering continues where ULS stopped. Example: generated ULS
                // takes Index 1 to 8 and leaves the counter at 9, so the six generated SLS entries
                // get 9 to 14. If ULS comes from a template, the counter is untouched and SLS
                // starts at 1.
                int index = 1;
                if (useUserCombinations)
                {
                    // A null result means the folder or the file does not exist, or the file
                    // deserialised to null; any of these sends control to generation.
                    Pelvilor.DataModel.CombinationsDataTemplate combinationsDataTemplate = ReadCombinationsDataTemplate(combinationStructure, ConstTexts.USER_ULS);
                    // When the template exists, its whole Combinations object replaces
                    // CombinationsULS. The formula and the list are then those stored in the file,
                    // and no Index values are drawn from the counter.
                    if (combinationsDataTemplate != null)
                        combinationsAndLoadCases.CombinationsULS = combinationsDataTemplate.Combinations;
                    else
                        GenerateCombinationsULS(combinationStructure, combinationsAndLoadCases, ref index);
                }
                else
                    GenerateCombinationsULS(combinationStructure, combinationsAndLoadCases, ref index);

                // The SLS decision is taken apart from the ULS one and reads its own template
                // file, so either outcome is possible whichever way ULS went.
                if (useUserCombinations)
                {
                    // Same lookup as for ULS but with the USER_SLS suffix, so each structure value
                    // can have separate ULS and SLS template files.
                    Pelvilor.DataModel.CombinationsDataTemplate combinationsDataTemplate = ReadCombinationsDataTemplate(combinationStructure, ConstTexts.USER_SLS);
                    if (combinationsDataTemplate != null)
                        combinationsAndLoadCases.CombinationsSLS = combinationsDataTemplate.Combinations;
                    else
                    {
                        // Generation continues from the counter value left by the ULS step; see
                        // the numbering example above.
                        List<Combination> combinationsSLS = CreateSlsCombinations(combinationStructure, ref index);
                        // Appends to the list already held by CombinationsSLS, which is never
                        // assigned on this path. This needs CombinationsAndLoadCases to create
                        // CombinationsSLS with a list when it is constructed.
                        combinationsAndLoadCases.CombinationsSLS.Combinations.AddRange(combinationsSLS);
                    }
                }
                else
                {
                    // Without user combinations the SLS list is always generated. Its indexes
                    // follow the eight generated ULS ones, starting at 9.
                    List<Combination> combinationsSLS = CreateSlsCombinations(combinationStructure, ref index);
                    combinationsAndLoadCases.CombinationsSLS.Combinations.AddRange(combinationsSLS);
                }
            }

            // Returns the object built above; each call yields a distinct instance, which the
            // caller then owns.
            return combinationsAndLoadCases;
        }

        /// <summary>
        /// Public wrapper so that load cases can be obtained without building any combinations.
        /// </summary>
        public static List<LoadCase> GetLoadCases(CountryCode countryCode, Pelvilor.CalcController.Combinations.LoadCaseSettings loadCaseSettings)
        {
            // The generator's list is returned as it is, with no filtering or reordering in this
            // method.
            return CombinationGenerator.GenerateDefaultLoadCasesP(countryCode, loadCaseSettings);
        }

        /// <summary>
        /// Generation path for ULS, shared by both branches of BuildCombinations. It advances the
        /// counter by the eight generated combinations and marks the ULS set with
        /// CombinationsFormula.Combination.
        /// </summary>
        private static void GenerateCombinationsULS(CombinationStructure combinationStructure, Pelvilor.DataModel.CombinationsAndLoadCases combinationsAndLoadCases, ref int index)
        {
            // Index values are drawn from the counter passed in by BuildCombinations, so after
            // this call the counter holds the first SLS number.
            List<Combination> combinationsULS = CreateUlsCombinations(combinationStructure, ref index);
            // Appends rather than replaces, so any combinations already in the list stay ahead of
            // the generated ones.
            combinationsAndLoadCases.CombinationsULS.Combinations.AddRange(combinationsULS);
            // The formula is set only on this generated path; a template read in BuildCombinations
            // keeps the formula stored in its file.
            combinationsAndLoadCases.CombinationsULS.CombinationsFormula = CombinationsFormula.Combination;
        }

        /// <summary>
        /// Chetene na Shablon za kombinacii
        /// </summary>
        private static CombinationsDataTemplate ReadCombinationsDataTemplate(CombinationStructure combinationStructure, string fileName)
        {
            // The same ConstTexts value serves as the subfolder name here and as the file-name
            // prefix below.
            string directoryName = ConstTexts.BRARINIX_TO_FORMSOLVER;
            // GetDirectoryName drops the last segment of the path that PathHelper returns. The
            // folder is therefore looked up one level above it, under IDEA and then the
            // BRARINIX_TO_FORMSOLVER subfolder.
            string dl = Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), ConstTexts.IDEA, directoryName);
            // A missing folder is not treated as an error; null tells the caller to generate
            // combinations instead.
            if (!Directory.Exists(dl))
                return null;

            // The file name joins the prefix, the enum name of the structure (for example
            // "Truss"), the caller's suffix and the TEMPLATE ending with no separators. Each pair
            // of structure value and suffix therefore maps to exactly one file.
            string path = Path.Combine(dl, ConstTexts.BRARINIX_TO_FORMSOLVER + combinationStructure.ToString() + fileName + ConstTexts.TEMPLATE);
            // A missing file is handled like a missing folder. Nothing here catches exceptions, so
            // whatever ModuleSerializer throws for an unreadable file reaches the caller of
            // BuildCombinations.
            if (!File.Exists(path))
                return null;

            // The cast needs the deserialised object to be a CombinationsDataTemplate, and any
            // other type raises InvalidCastException. A null result passes through the cast as
            // null and leads to generation.
            return (CombinationsDataTemplate)ModuleSerializer.DeSerializeObject(path, typeof(CombinationsDataTemplate));
        }

        /// <summary>
        /// Builds eight fixed ULS combinations and draws one Index for each, so the counter always
        /// grows by exactly 8. The Ids are the literals 1 to 8 and do not depend on the counter.
        /// Only combination 5 depends on combinationStructure, and the CombinationStructure stored
        /// on each entry is a fixed value per entry, not the argument. Every entry uses
        /// CombinationFormula.Type_0 and CombinationType.Cnb_Type_0.
        /// </summary>
        public static List<Combination> CreateUlsCombinations(CombinationStructure combinationStructure, ref int index)
        {
            List<Combination> combinationsULS = new List<Combination>();
            // One variable is reused for every entry. Each block must start with a new
            // Combination, otherwise the same object would be added more than once and later
            // settings would overwrite earlier ones.
            Combination fundamentalComb;

            fundamentalComb = new Combination();

            // Id is fixed per position, while Index takes the counter's current value and then
            // increments it: with the counter at 1, this entry gets Index 1 and leaves the counter
            // at 2.
            fundamentalComb.Id = 1;
            fundamentalComb.Index = index++;
            // Combination 1 is Parallel_Roof and fundamental in both directions, with no Ew cases.
            // It uses Multiply_1 for G, the three WH cases, S1a, P, P_L, P_R and P_LL, and
            // Multiply_5 for all four Qk cases and all five Wsp_X cases.
            fundamentalComb.CombinationStructure = CombinationStructure.Parallel_Roof;
            fundamentalComb.CombinationFormula = CombinationFormula.Type_0;
            fundamentalComb.CombinationType = CombinationType.Cnb_Type_0;
            fundamentalComb.LoadSituation = LoadSituationType.Cnb_Fundamental;
            fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Fundamental;

            // Each TypeOfLoadCase appears once in this entry, paired with the Multiply value that
            // scales it in the combination.
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Right, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.S1a, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_3, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_1, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_2, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_R, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_LL, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LL, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LR, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RL, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RR, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_L, Multiply.Multiply_5));

            combinationsULS.Add(fundamentalComb);

            // Combination 2 (Truss, fundamental both ways) moves the Multiply_5 factors of
            // combination 1. Qk, P, S1a and Wsp_X_L take Multiply_5, while Qk_1 to Qk_3 and the
            // four two-letter Wsp_X cases drop to Multiply_1. It has no P_LL.
            fundamentalComb = new Combination();

            fundamentalComb.Id = 2;
            fundamentalComb.Index = index++;
            fundamentalComb.CombinationStructure = CombinationStructure.Truss;
            fundamentalComb.CombinationFormula = CombinationFormula.Type_0;
            fundamentalComb.CombinationType = CombinationType.Cnb_Type_0;
            fundamentalComb.LoadSituation = LoadSituationType.Cnb_Fundamental;
            fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Fundamental;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Right, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_3, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_1, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_2, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.S1a, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_R, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LL, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LR, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RL, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RR, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_L, Multiply.Multiply_5));

            combinationsULS.Add(fundamentalComb);

            // Combination 3 (Truss) uses Cnb_Uplift1 as its main load situation with a fundamental
            // horizontal one. It is the first entry with an Ew case and has only seven load cases.
            // G, WHpos_Left, WHneg_Left and P_L take Multiply_32, while Ew_N4, P and P_RR stay at
            // Multiply_1.
            fundamentalComb = new Combination();
            fundamentalComb.Id = 3;
            fundamentalComb.Index = index++;
            fundamentalComb.CombinationStructure = CombinationStructure.Truss;
            fundamentalComb.CombinationFormula = CombinationFormula.Type_0;
            fundamentalComb.CombinationType = CombinationType.Cnb_Type_0;
            fundamentalComb.LoadSituation = LoadSituationType.Cnb_Uplift1;
            fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Fundamental;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Ew_N4, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_RR, Multiply.Multiply_1));

            combinationsULS.Add(fundamentalComb);
            // Combination 4 (Truss) mirrors combination 2 within the Qk and Wsp_X groups. Qk_1 to
            // Qk_3 and the four two-letter Wsp_X cases go to Multiply_5, and Qk and Wsp_X_L go to
            // Multiply_1. P and S1a stay at Multiply_5, and P_LL is added at Multiply_5.
            fundamentalComb = new Combination();

            fundamentalComb.Id = 4;
            fundamentalComb.Index = index++;
            fundamentalComb.CombinationFormula = CombinationFormula.Type_0;
            fundamentalComb.CombinationStructure = CombinationStructure.Truss;
            fundamentalComb.CombinationType = CombinationType.Cnb_Type_0;
            fundamentalComb.LoadSituation = LoadSituationType.Cnb_Fundamental;
            fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Fundamental;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Right, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_3, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_1, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_2, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.S1a, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_R, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_LL, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LL, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LR, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RL, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RR, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_L, Multiply.Multiply_1));

            combinationsULS.Add(fundamentalComb);

            // The structure argument only decides whether combination 5 contains P_LL or P_RR;
            // everything else is the same in both branches, including the stored Parallel_Roof
            // structure and the Fundamental/Uplift1 situations. Example: for Truss the P group is
            // P_L, P_R, P_LL; for any other value it is P_L, P_R, P_RR.
            if (combinationStructure == CombinationStructure.Truss)
            {
                // Both branches draw exactly one Index and use Id 5, so the total of eight and the
                // Ids that follow do not depend on the branch taken.
                fundamentalComb = new Combination();

                fundamentalComb.Id = 5;
                fundamentalComb.Index = index++;
                fundamentalComb.CombinationFormula = CombinationFormula.Type_0;
                fundamentalComb.CombinationStructure = CombinationStructure.Parallel_Roof;
                fundamentalComb.CombinationType = CombinationType.Cnb_Type_0;
                fundamentalComb.LoadSituation = LoadSituationType.Cnb_Fundamental;
                fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Uplift1;

                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Right, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_3, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_1, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_2, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk, Multiply.Multiply_5));

                // Ew_N8 enters here at Multiply_1 next to S1a and the P cases, while all Qk and
                // Wsp_X cases are at Multiply_5; this entry has no plain P case.
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Ew_N8, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.S1a, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_R, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_LL, Multiply.Multiply_1));

                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LL, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LR, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RL, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RR, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_L, Multiply.Multiply_5));

                combinationsULS.Add(fundamentalComb);
            }
            else
            {
                // Any structure other than Truss, such as Parallel_Roof, Pitched or Split, takes
                // this branch.
                fundamentalComb = new Combination();

                fundamentalComb.Id = 5;
                fundamentalComb.Index = index++;
                fundamentalComb.CombinationFormula = CombinationFormula.Type_0;
                fundamentalComb.CombinationStructure = CombinationStructure.Parallel_Roof;
                fundamentalComb.CombinationType = CombinationType.Cnb_Type_0;
                fundamentalComb.LoadSituation = LoadSituationType.Cnb_Fundamental;
                fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Uplift1;

                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Right, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_3, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_1, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_2, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Ew_N8, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.S1a, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_R, Multiply.Multiply_1));
                // P_RR stands where the Truss branch has P_LL; this is the only difference between
                // the two branches.
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_RR, Multiply.Multiply_1));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LL, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LR, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RL, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RR, Multiply.Multiply_5));
                fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_L, Multiply.Multiply_5));

                combinationsULS.Add(fundamentalComb);
            }

            // Combination 6 (Truss) is combination 3 with three changes: Cnb_Uplift1 also in the
            // horizontal direction, Ew_N8 added next to Ew_N4, and P removed. Its Multiply_32
            // cases are the same as in combination 3.
            fundamentalComb = new Combination();

            fundamentalComb.Id = 6;
            fundamentalComb.Index = index++;
            fundamentalComb.CombinationStructure = CombinationStructure.Truss;
            fundamentalComb.CombinationFormula = CombinationFormula.Type_0;
            fundamentalComb.CombinationType = CombinationType.Cnb_Type_0;
            fundamentalComb.LoadSituation = LoadSituationType.Cnb_Uplift1;
            fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Uplift1;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Ew_N4, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Ew_N8, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_RR, Multiply.Multiply_1));

            combinationsULS.Add(fundamentalComb);
            // Combination 7 (Pitched) is fundamental vertically and Cnb_Uplift1 horizontally. Qk,
            // Ew_N8, S1a, Wsp_X_L and P_LL carry Multiply_5; every other case carries Multiply_1.
            fundamentalComb = new Combination();

            fundamentalComb.Id = 7;
            fundamentalComb.Index = index++;
            fundamentalComb.CombinationFormula = CombinationFormula.Type_0;
            fundamentalComb.CombinationStructure = CombinationStructure.Pitched;
            fundamentalComb.CombinationType = CombinationType.Cnb_Type_0;
            fundamentalComb.LoadSituation = LoadSituationType.Cnb_Fundamental;
            fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Uplift1;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Right, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_1, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_2, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_3, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Ew_N8, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.S1a, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_R, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LL, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LR, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RL, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RR, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_L, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_LL, Multiply.Multiply_5));

            combinationsULS.Add(fundamentalComb);
            // Combination 8 (Truss) swaps the factors of combination 7 within the Qk and Wsp_X
            // groups. Qk_1 to Qk_3 and the four two-letter Wsp_X cases go to Multiply_5, and Qk
            // and Wsp_X_L go to Multiply_1. Ew_N8, S1a and P_LL stay at Multiply_5.
            fundamentalComb = new Combination();

            fundamentalComb.Id = 8;
            fundamentalComb.Index = index++;
            fundamentalComb.CombinationFormula = CombinationFormula.Type_0;
            fundamentalComb.CombinationStructure = CombinationStructure.Truss;
            fundamentalComb.CombinationType = CombinationType.Cnb_Type_0;
            fundamentalComb.LoadSituation = LoadSituationType.Cnb_Fundamental;
            fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Uplift1;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Right, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_1, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_2, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_3, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Ew_N8, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.S1a, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_R, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LL, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LR, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RL, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RR, Multiply.Multiply_5));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_L, Multiply.Multiply_1));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_LL, Multiply.Multiply_5));

            combinationsULS.Add(fundamentalComb);

            // The list is in Id order and, for one call, in ascending Index order. A call made
            // with the counter at 1 returns with it at 9, whatever the structure.
            return combinationsULS;
        }

        /// <summary>
        /// Builds six fixed SLS combinations and draws one Index for each, so the counter grows by
        /// 6. All of them use CombinationFormula.Type_3 and CombinationType.Swb_Cnb_Type_1. The
        /// first four check deflection in y and the last two in z. The Id values are fixed
        /// literals, not tied to the counter.
        /// </summary>
        public static List<Combination> CreateSlsCombinations(CombinationStructure combinationStructure, ref int index)
        {
            List<Combination> combinationsSLS = new List<Combination>();
            // Same single-variable pattern as in the ULS builder: each entry starts with a new
            // Combination before its fields are set.
            Combination fundamentalComb;

            fundamentalComb = new Combination();
            fundamentalComb.Id = 1;
            // Index continues from the value the caller passes in; after generated ULS in
            // BuildCombinations this is 9.
            fundamentalComb.Index = index++;

            // Id 1 (Truss, y): G, the three WH cases, P_L and P_R take Multiply_32, all Qk and
            // Wsp_X cases take Multiply_16, and S1a and P_LL take Multiply_8. Only LoadSituation
            // is set, so LoadSituationHorizontal keeps whatever value the Combination constructor
            // gives it.
            fundamentalComb.CombinationFormula = CombinationFormula.Type_3;
            fundamentalComb.CombinationStructure = CombinationStructure.Truss;
            fundamentalComb.CombinationType = CombinationType.Swb_Cnb_Type_1;
            fundamentalComb.LoadSituation = LoadSituationType.Cnb_Fundamental;
            fundamentalComb.DeflectionDirection = DeflectionDirection.y;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Right, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_3, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_1, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_2, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.S1a, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_R, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_LL, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LL, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LR, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RL, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RR, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_L, Multiply.Multiply_16));

            combinationsSLS.Add(fundamentalComb);

            fundamentalComb = new Combination();
            fundamentalComb.Id = 2;
            fundamentalComb.Index = index++;

            // Id 2 (Pitched, y) keeps the Multiply_32 group of Id 1. Qk, S1a, P_LL and Wsp_X_L are
            // at Multiply_16, while Qk_1 to Qk_3 and the four two-letter Wsp_X cases are at
            // Multiply_8.
            fundamentalComb.CombinationFormula = CombinationFormula.Type_3;
            fundamentalComb.CombinationStructure = CombinationStructure.Pitched;
            fundamentalComb.CombinationType = CombinationType.Swb_Cnb_Type_1;
            fundamentalComb.LoadSituation = LoadSituationType.Cnb_Fundamental;
            fundamentalComb.DeflectionDirection = DeflectionDirection.y;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Right, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_1, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_2, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_3, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.S1a, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_R, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_LL, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LL, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LR, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RL, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RR, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_L, Multiply.Multiply_16));

            combinationsSLS.Add(fundamentalComb);

            fundamentalComb = new Combination();
            fundamentalComb.Id = 4;
            fundamentalComb.Index = index++;

            // Id 4 (Truss, y) keeps the same Multiply_32 group. Qk and Wsp_X_L drop to Multiply_8,
            // while Qk_1 to Qk_3, S1a, P_LL and the four two-letter Wsp_X cases are at
            // Multiply_16.
            fundamentalComb.CombinationFormula = CombinationFormula.Type_3;
            fundamentalComb.CombinationStructure = CombinationStructure.Truss;
            fundamentalComb.CombinationType = CombinationType.Swb_Cnb_Type_1;
            fundamentalComb.LoadSituation = LoadSituationType.Cnb_Fundamental;
            fundamentalComb.DeflectionDirection = DeflectionDirection.y;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.G, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Left, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHneg_Left, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WHpos_Right, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_1, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_2, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Qk_3, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.S1a, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_L, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_R, Multiply.Multiply_32));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_LL, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_L, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LL, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_LR, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RL, Multiply.Multiply_16));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Wsp_X_RR, Multiply.Multiply_16));

            combinationsSLS.Add(fundamentalComb);

            fundamentalComb = new Combination();

            fundamentalComb.Id = 5;
            fundamentalComb.Index = index++;

            // Id 5 (Parallel_Roof, y) holds only Ew_N4 and Ew_N8, both at Multiply_8. It sets both
            // load situations to Swb_Uplift1, whereas the earlier SLS entries set Cnb_Fundamental.
            fundamentalComb.CombinationFormula = CombinationFormula.Type_3;
            fundamentalComb.CombinationStructure = CombinationStructure.Parallel_Roof;
            fundamentalComb.CombinationType = CombinationType.Swb_Cnb_Type_1;
            fundamentalComb.LoadSituation = LoadSituationType.Swb_Uplift1;
            fundamentalComb.LoadSituationHorizontal = LoadSituationType.Swb_Uplift1;
            fundamentalComb.DeflectionDirection = DeflectionDirection.y;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Ew_N4, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Ew_N8, Multiply.Multiply_8));

            combinationsSLS.Add(fundamentalComb);

            fundamentalComb = new Combination();

            fundamentalComb.Id = 6;
            fundamentalComb.Index = index++;

            // Id 6 (Split) checks deflection in z with P and P_LL at Multiply_8. It sets only
            // LoadSituationHorizontal, so LoadSituation keeps the value from the Combination
            // constructor.
            fundamentalComb.CombinationFormula = CombinationFormula.Type_3;
            fundamentalComb.CombinationStructure = CombinationStructure.Split;
            fundamentalComb.CombinationType = CombinationType.Swb_Cnb_Type_1;
            fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Fundamental;
            fundamentalComb.DeflectionDirection = DeflectionDirection.z;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_LL, Multiply.Multiply_8));

            combinationsSLS.Add(fundamentalComb);

            fundamentalComb = new Combination();

            fundamentalComb.Id = 7;
            fundamentalComb.Index = index++;

            // Id 7 (Split, z) pairs Ew_N8 with P_RR at Multiply_8 and uses Cnb_Uplift1
            // horizontally; like Id 6, it leaves LoadSituation unset.
            fundamentalComb.CombinationFormula = CombinationFormula.Type_3;
            fundamentalComb.CombinationStructure = CombinationStructure.Split;
            fundamentalComb.CombinationType = CombinationType.Swb_Cnb_Type_1;
            fundamentalComb.LoadSituationHorizontal = LoadSituationType.Cnb_Uplift1;
            fundamentalComb.DeflectionDirection = DeflectionDirection.z;

            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.Ew_N8, Multiply.Multiply_8));
            fundamentalComb.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.P_RR, Multiply.Multiply_8));

            combinationsSLS.Add(fundamentalComb);

            // Entries come back in creation order, which is also ascending Index order; a call
            // made with the counter at 9 returns with it at 15.
            return combinationsSLS;
        }
    }
}
