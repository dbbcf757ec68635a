/*
 * Fills a combination worksheet for the trimmer view model and exposes a few country- and
 * system-dependent visibility flags. FillCombinationsToExcel first writes the characteristic loads
 * into column 42. It then splits the critical combinations by formula and load situation,
 * evaluates each one alone through CombiProvider.EvaluateNew and writes its description,
 * deformation and capacity value into that group's row block. MoveAccId picks each combination's
 * row inside its block. After that come the partial and combination factors of each load case, the
 * country flags, and a coefficient table for up to six combinations.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Pelvilor.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using InputParams = Pelvilor.CalcController.Checks.InputParams;
namespace Pelvilor.Universal.ViewModels
{
    internal partial class TrimmerViewModel : AbstractUniversalViewModel, IProfileTypeSettings
    {
        /// <summary>
        /// Returns the first result set in the beam results whose load-case type matches, or null
        /// when none matches.
        /// </summary>
        private static LoadCaseCombiResults GetLoadCaseResults(BeamResults br, TypeOfLoadCase typeOfLoadCase)
        {
            return br.LoadCaseCombiResults.FirstOrDefault((LoadCaseCombiResults c) => c.TypeOfLoadCase == typeOfLoadCase);
        }

        /// <summary>
        /// Each group block is cleared just before it is written, so rows left over from an
        /// earlier, longer export do not remain. Every load and result is divided by 1000 and
        /// written as an absolute value, so signs never reach the sheet. Cell calls take the row
        /// first and then the column, and ClearContent takes two such corners.
        /// </summary>
        private static void FillCombinationsToExcel(UniversalData data, ISpreadsheetWorksheet sheetKombinace, IList<CombinationCritical> combinations, InputParams param, IDictionary<TypeOfLoadCase, double> loads, IDictionary<TypeOfLoadCase, double> loadsZ)
        {
            // These three ranges cover the load column (rows 5 to 19 of column 42) and the basic
            // block (rows 6 to 14 of columns 3 to 6 and of column 9).
            sheetKombinace.ClearContent(5, 42, 19, 42);
            sheetKombinace.ClearContent(6, 3, 14, 6);
            sheetKombinace.ClearContent(6, 9, 14, 9);
            bool userCombinations = data.CombinationsAndLoadCases.UserCombinations;
            switch (data.UniversalDataSystem)
            {
                case UniversalDataSystem.Roof:
                    sheetKombinace.SetNumber(5, 42, Math.Abs(data.Load.DeadLoad / 1000.0));
                    sheetKombinace.SetNumber(7, 42, Math.Abs(data.Load.SupplementaryLoad / 1000.0));
                    sheetKombinace.SetNumber(8, 42, Math.Abs(data.Load.ImposedLoad / 1000.0));
                    sheetKombinace.SetNumber(26, 42, Math.Abs(data.Load.ImposedLoad2 / 1000.0));
                    // Missing snow data counts as low altitude: an altitude of 800 writes the snow
                    // load to row 12, and 1200 writes it to row 13.
                    if (data.Load.SnowData == null || data.Load.SnowData.Altitude < 1000.0)
                    {
                        sheetKombinace.SetNumber(12, 42, Math.Abs(data.Load.SnowLoad / 1000.0));
                    }
                    else
                    {
                        sheetKombinace.SetNumber(13, 42, Math.Abs(data.Load.SnowLoad / 1000.0));
                    }
                    sheetKombinace.SetNumber(14, 42, Math.Abs(data.Load.SnowLoadAc / 1000.0));
                    sheetKombinace.SetNumber(16, 42, Math.Abs(data.Load.WindPressure / 1000.0));
                    sheetKombinace.SetNumber(18, 42, Math.Abs(data.Load.WindUplift / 1000.0));
                    break;
                case UniversalDataSystem.Wall:
                    sheetKombinace.SetNumber(6, 42, Math.Abs(data.Load.CladdingWeight / 1000.0));
                    sheetKombinace.SetNumber(17, 42, Math.Abs(data.Load.WindPressure / 1000.0));
                    sheetKombinace.SetNumber(19, 42, Math.Abs(data.Load.WindUplift / 1000.0));
                    break;
                case UniversalDataSystem.Floor:
                    sheetKombinace.SetNumber(5, 42, Math.Abs(data.Load.DeadLoad / 1000.0));
                    sheetKombinace.SetNumber(7, 42, Math.Abs(data.Load.SupplementaryLoad / 1000.0));
                    // Only these three loading areas write a live load, each to its own row from 9
                    // to 11; any other value leaves rows 9 to 11 empty.
                    switch (data.LoadingArea)
                    {
                        case DataModel.Universal.LoadingArea.LivingArea:
                            sheetKombinace.SetNumber(9, 42, Math.Abs(data.Load.LiveLoad / 1000.0));
                            break;
                        case DataModel.Universal.LoadingArea.ShoppingArea:
                            sheetKombinace.SetNumber(10, 42, Math.Abs(data.Load.LiveLoad / 1000.0));
                            break;
                        case DataModel.Universal.LoadingArea.StorageArea:
                            sheetKombinace.SetNumber(11, 42, Math.Abs(data.Load.LiveLoad / 1000.0));
                            break;
                    }
                    break;
            }
            // Basic combinations fill rows from 6 onward; column 5 takes the description, column 6
            // the deformation and column 9 the capacity and stability value.
            List<CombinationCritical> basicCombinations = combinations.Where((CombinationCritical c) => c.CombinationFormula == CombinationFormula.Basic).ToList();
            for (int i = 0; i < basicCombinations.Count; i++)
            {
                CombinationCritical combination = basicCombinations[i];
                IDictionary<TypeOfLoadCase, double> sourceLoads = loads;
                // Wall combinations are evaluated against loadsZ and every other system against
                // loads; this choice repeats in each group below.
                if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                {
                    sourceLoads = loadsZ;
                }
                (double capacityAndStability, _, double deformation, _) = CombiProvider.EvaluateNew(sourceLoads, new List<CombinationCritical> { combination });
                // With user combinations the row follows the filtered list order; otherwise it
                // follows the combination's Id, so Id 3 lands on row 6 + 2 = 8.
                sheetKombinace.SetValue(6 + MoveAccId(i, combination, userCombinations), 5, combination.Description);
                sheetKombinace.SetNumber(6 + MoveAccId(i, combination, userCombinations), 6, Math.Abs(deformation / 1000.0));
                sheetKombinace.SetNumber(6 + MoveAccId(i, combination, userCombinations), 9, Math.Abs(capacityAndStability / 1000.0));
            }
            // The governing downward design combination sits on row 14, and its Qdd is written to
            // both the deformation and the capacity columns.
            if (param.CombiDownloadDesignNew != null)
            {
                sheetKombinace.SetValue(14, 5, param.CombiDownloadDesignNew.Description);
                sheetKombinace.SetNumber(14, 6, Math.Abs(param.Qdd / 1000.0));
                sheetKombinace.SetNumber(14, 9, Math.Abs(param.Qdd / 1000.0));
            }
            // The uplift design row has no deformation value; only column 9 receives Qud.
            if (param.CombiUpliftDesignNew != null)
            {
                sheetKombinace.SetValue(15, 5, param.CombiUpliftDesignNew.Description);
                sheetKombinace.SetNumber(15, 9, Math.Abs(param.Qud / 1000.0));
            }
            // Accidental combinations use rows 19 to 21, placed with the same offset rule as the
            // basic block.
            sheetKombinace.ClearContent(19, 3, 21, 6);
            sheetKombinace.ClearContent(19, 9, 21, 9);
            List<CombinationCritical> accidentalCombinations = combinations.Where((CombinationCritical c) => c.CombinationFormula == CombinationFormula.Accidental).ToList();
            for (int j = 0; j < accidentalCombinations.Count; j++)
            {
                CombinationCritical accidentalCombination = accidentalCombinations[j];
                if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                {
                    (double capacityAndStability, _, double deformation, _) = CombiProvider.EvaluateNew(loadsZ, new List<CombinationCritical> { accidentalCombination });
                    sheetKombinace.SetValue(19 + MoveAccId(j, accidentalCombination, userCombinations), 5, accidentalCombination.Description);
                    sheetKombinace.SetNumber(19 + MoveAccId(j, accidentalCombination, userCombinations), 6, Math.Abs(deformation / 1000.0));
                    sheetKombinace.SetNumber(19 + MoveAccId(j, accidentalCombination, userCombinations), 9, Math.Abs(capacityAndStability / 1000.0));
                }
                else
                {
                    (double capacityAndStability, _, double deformation, _) = CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { accidentalCombination });
                    sheetKombinace.SetValue(19 + MoveAccId(j, accidentalCombination, userCombinations), 5, accidentalCombination.Description);
                    sheetKombinace.SetNumber(19 + MoveAccId(j, accidentalCombination, userCombinations), 6, Math.Abs(deformation / 1000.0));
                    sheetKombinace.SetNumber(19 + MoveAccId(j, accidentalCombination, userCombinations), 9, Math.Abs(capacityAndStability / 1000.0));
                }
            }
            // Rare combinations start at row 26 and are evaluated the same way.
            sheetKombinace.ClearContent(26, 3, 34, 6);
            sheetKombinace.ClearContent(26, 9, 34, 9);
            List<CombinationCritical> rareCombinations = combinations.Where((CombinationCritical c) => c.CombinationFormula == CombinationFormula.Rare).ToList();
            for (int k = 0; k < rareCombinations.Count; k++)
            {
                CombinationCritical rareCombination = rareCombinations[k];
                if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                {
                    (double capacityAndStability, _, double deformation, _) = CombiProvider.EvaluateNew(loadsZ, new List<CombinationCritical> { rareCombination });
                    sheetKombinace.SetValue(26 + MoveAccId(k, rareCombination, userCombinations), 5, rareCombination.Description);
                    sheetKombinace.SetNumber(26 + MoveAccId(k, rareCombination, userCombinations), 6, Math.Abs(deformation / 1000.0));
                    sheetKombinace.SetNumber(26 + MoveAccId(k, rareCombination, userCombinations), 9, Math.Abs(capacityAndStability / 1000.0));
                }
                else
                {
                    (double capacityAndStability, _, double deformation, _) = CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { rareCombination });
                    sheetKombinace.SetValue(26 + MoveAccId(k, rareCombination, userCombinations), 5, rareCombination.Description);
                    sheetKombinace.SetNumber(26 + MoveAccId(k, rareCombination, userCombinations), 6, Math.Abs(deformation / 1000.0));
                    sheetKombinace.SetNumber(26 + MoveAccId(k, rareCombination, userCombinations), 9, Math.Abs(capacityAndStability / 1000.0));
                }
            }
            // Frequent combinations are split by deflection direction: downward ones start at row
            // 38.
            sheetKombinace.ClearContent(38, 3, 44, 6);
            sheetKombinace.ClearContent(38, 9, 44, 9);
            List<CombinationCritical> frequentDownCombinations = combinations.Where((CombinationCritical c) => c.CombinationFormula == CombinationFormula.Frequent && c.DeflectionDirection == DeflectionDirection.Downwards).ToList();
            for (int l = 0; l < frequentDownCombinations.Count; l++)
            {
                CombinationCritical frequentDownCombination = frequentDownCombinations[l];
                (double capacityAndStability, _, double deformation, _) = CombiProvider.EvaluateNew(data.UniversalDataSystem == UniversalDataSystem.Wall ? loadsZ : loads, new List<CombinationCritical> { frequentDownCombination });
                sheetKombinace.SetValue(38 + MoveAccId(l, frequentDownCombination, userCombinations), 5, frequentDownCombination.Description);
                sheetKombinace.SetNumber(38 + MoveAccId(l, frequentDownCombination, userCombinations), 6, Math.Abs(deformation / 1000.0));
                sheetKombinace.SetNumber(38 + MoveAccId(l, frequentDownCombination, userCombinations), 9, Math.Abs(capacityAndStability / 1000.0));
            }
            // Upward frequent combinations start at row 48.
            sheetKombinace.ClearContent(46, 3, 47, 6);
            sheetKombinace.ClearContent(46, 9, 47, 9);
            List<CombinationCritical> frequentUpCombinations = combinations.Where((CombinationCritical c) => c.CombinationFormula == CombinationFormula.Frequent && c.DeflectionDirection == DeflectionDirection.Upwards).ToList();
            for (int m = 0; m < frequentUpCombinations.Count; m++)
            {
                CombinationCritical frequentUpCombination = frequentUpCombinations[m];
                IDictionary<TypeOfLoadCase, double> sourceLoads = loads;
                if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                {
                    sourceLoads = loadsZ;
                }
                (double capacityAndStability, _, double deformation, _) = CombiProvider.EvaluateNew(sourceLoads, new List<CombinationCritical> { frequentUpCombination });
                sheetKombinace.SetValue(48 + MoveAccId(m, frequentUpCombination, userCombinations), 5, frequentUpCombination.Description);
                sheetKombinace.SetNumber(48 + MoveAccId(m, frequentUpCombination, userCombinations), 6, Math.Abs(deformation / 1000.0));
                sheetKombinace.SetNumber(48 + MoveAccId(m, frequentUpCombination, userCombinations), 9, Math.Abs(capacityAndStability / 1000.0));
            }
            sheetKombinace.ClearContent(53, 3, 61, 6);
            sheetKombinace.ClearContent(53, 9, 61, 9);
            // The fire block from row 53 is cleared in every case, but it is filled only when fire
            // resistance is active; otherwise it stays empty.
            if (data.FireResistanceData != null && data.FireResistanceData.IsFireResistance())
            {
                // The fire input parameters come from the first geometry member and the full
                // combination list, and their design values go to rows 60 and 61.
                InputParams inputParamsFR = UniversalModuleController.GetInputParamsFR(data, data.Geometry.Members.FirstOrDefault(), combinations);
                // Only special combinations in the fire hogging or fire sagging situation belong
                // to this block.
                List<CombinationCritical> combisFireMom = combinations.Where((CombinationCritical c) => c.CombinationFormula == CombinationFormula.Special && (c.LoadSituation == LoadSituationType.FireHogging || c.LoadSituation == LoadSituationType.FireSagging)).ToList();
                for (int n = 0; n < combisFireMom.Count; n++)
                {
                    CombinationCritical fireCombination = combisFireMom[n];
                    IDictionary<TypeOfLoadCase, double> sourceLoads = loads;
                    if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                    {
                        sourceLoads = loadsZ;
                    }
                    (double capacityAndStability, _, double deformation, _) = CombiProvider.EvaluateNew(sourceLoads, new List<CombinationCritical> { fireCombination });
                    sheetKombinace.SetValue(53 + MoveAccId(n, fireCombination, userCombinations), 5, fireCombination.Description);
                    sheetKombinace.SetNumber(53 + MoveAccId(n, fireCombination, userCombinations), 6, Math.Abs(deformation / 1000.0));
                    sheetKombinace.SetNumber(53 + MoveAccId(n, fireCombination, userCombinations), 9, Math.Abs(capacityAndStability / 1000.0));
                }
                // Unlike the uplift row below, the description of the downward fire combination is
                // read without a null check.
                sheetKombinace.SetValue(60, 5, inputParamsFR.CombiDownloadDesignNew.Description);
                sheetKombinace.SetNumber(60, 6, Math.Abs(inputParamsFR.Qdd / 1000.0));
                sheetKombinace.SetNumber(60, 9, Math.Abs(inputParamsFR.Qdd / 1000.0));
                if (inputParamsFR.CombiUpliftDesignNew != null)
                {
                    sheetKombinace.SetValue(61, 5, inputParamsFR.CombiUpliftDesignNew.Description);
                }
                // Qud is written to row 61 even when there is no uplift combination to describe.
                sheetKombinace.SetNumber(61, 9, Math.Abs(inputParamsFR.Qud / 1000.0));
            }
            sheetKombinace.ClearContent(65, 3, 68, 6);
            sheetKombinace.ClearContent(65, 9, 68, 9);
            // Special combinations in either seismic situation fill rows from 65 onward.
            List<CombinationCritical> seismicCombinations = combinations.Where((CombinationCritical c) => c.CombinationFormula == CombinationFormula.Special && (c.LoadSituation == LoadSituationType.SeismicLimitApplicability || c.LoadSituation == LoadSituationType.Seismic)).ToList();
            for (int s = 0; s < seismicCombinations.Count; s++)
            {
                CombinationCritical seismicCombination = seismicCombinations[s];
                IDictionary<TypeOfLoadCase, double> sourceLoads = loads;
                if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                {
                    sourceLoads = loadsZ;
                }
                (double capacityAndStability, _, double deformation, _) = CombiProvider.EvaluateNew(sourceLoads, new List<CombinationCritical> { seismicCombination });
                sheetKombinace.SetValue(65 + MoveAccId(s, seismicCombination, userCombinations), 5, seismicCombination.Description);
                sheetKombinace.SetNumber(65 + MoveAccId(s, seismicCombination, userCombinations), 6, Math.Abs(deformation / 1000.0));
                sheetKombinace.SetNumber(65 + MoveAccId(s, seismicCombination, userCombinations), 9, Math.Abs(capacityAndStability / 1000.0));
            }
            // This range is cleared before the factor table is rewritten, so factors of removed
            // load cases do not remain.
            sheetKombinace.ClearContent(30, 43, 53, 47);
            // Each integer from 0 to 25 is taken as a load-case type value and mapped to row 30 +
            // value; type value 4, for example, lands on row 34. Only the first load case of each
            // type is written.
            for (int iLc = 0; iLc <= 25; iLc++)
            {
                LoadCase loadCase = data.CombinationsAndLoadCases.LoadCases.FirstOrDefault((LoadCase lc) => (int)lc.TypeOfLoadCase == iLc);
                if (loadCase != null)
                {
                    // A NaN factor is skipped, so its cell stays blank after the clear above
                    // instead of holding NaN.
                    if (!float.IsNaN(loadCase.Gamma))
                    {
                        sheetKombinace.SetNumber(30 + iLc, 43, loadCase.Gamma);
                    }
                    // Columns 43 to 47 hold Gamma, ξ, Psi0, Psi1 and Psi2 in that order.
                    if (!float.IsNaN(loadCase.ξ))
                    {
                        sheetKombinace.SetNumber(30 + iLc, 44, loadCase.ξ);
                    }
                    if (!float.IsNaN(loadCase.Psi0))
                    {
                        sheetKombinace.SetNumber(30 + iLc, 45, loadCase.Psi0);
                    }
                    if (!float.IsNaN(loadCase.Psi1))
                    {
                        sheetKombinace.SetNumber(30 + iLc, 46, loadCase.Psi1);
                    }
                    if (!float.IsNaN(loadCase.Psi2))
                    {
                        sheetKombinace.SetNumber(30 + iLc, 47, loadCase.Psi2);
                    }
                }
            }
            // Only SK with the roof system passes the two flags as 1 or 0; every other case
            // writes 0 to both. The altitude is written in both branches whenever SnowData exists.
            if (data.CountryCode == CountryCode.SK && data.UniversalDataSystem == UniversalDataSystem.Roof)
            {
                sheetKombinace.SetNumber(3, 52, data.CombinationsAndLoadCases.OneRoofBuilding_SK ? 1 : 0);
                sheetKombinace.SetNumber(4, 52, data.CombinationsAndLoadCases.Psi1AndPsi2_SK ? 1 : 0);
                if (data.Load.SnowData != null)
                {
                    sheetKombinace.SetNumber(5, 52, data.Load.SnowData.Altitude);
                }
            }
            else
            {
                sheetKombinace.SetNumber(3, 52, 0.0);
                sheetKombinace.SetNumber(4, 52, 0.0);
                if (data.Load.SnowData != null)
                {
                    sheetKombinace.SetNumber(5, 52, data.Load.SnowData.Altitude);
                }
            }
            // Row 8 of column 52 receives 2 when user combinations are in use and 0 otherwise.
            sheetKombinace.SetNumber(8, 52, userCombinations ? 2 : 0);
            // The coefficient table is rebuilt from scratch for the combinations taken in list
            // order, whatever their formula.
            sheetKombinace.ClearContent(59, 18, 76, 47);
            int column = 18;
            // At most six combinations are written, each in a five-column block starting at column
            // 18, so the blocks begin at columns 18, 23, 28, 33, 38 and 43.
            for (int combiIndex = 0; combiIndex < combinations.Count && combiIndex < 6; combiIndex++)
            {
                int row = 59;
                CombinationCritical combinationCritical = combinations[combiIndex];
                // The total written under each block is the max element of the evaluation of that
                // single combination.
                double combinationLoad = CombiProvider.EvaluateNew(data.UniversalDataSystem == UniversalDataSystem.Wall ? loadsZ : loads, new List<CombinationCritical> { combinationCritical }).max;
                // The combination type goes one row above the first load-case row, on row 58.
                sheetKombinace.AddCombiType(row - 1, column, combinationCritical);
                // Each load case takes three rows: the type name on the first row and the
                // coefficient on the next. The third load case therefore has its name on row 65
                // and its coefficient on row 66.
                for (int caseIndex = 0; caseIndex < combinationCritical.LoadCase.Count && combiIndex < 6; caseIndex++)
                {
                    LoadCaseCalc loadCaseCalc = combinationCritical.LoadCase[caseIndex];
                    // SnowA and ImposedA put their coefficient one column further right, at column
                    // + 2, than the other load cases, which use column + 1.
                    if (loadCaseCalc.TypeOfLoadCase == TypeOfLoadCase.SnowA || loadCaseCalc.TypeOfLoadCase == TypeOfLoadCase.ImposedA)
                    {
                        sheetKombinace.SetValue(row, column, loadCaseCalc.TypeOfLoadCase.ToString());
                        sheetKombinace.SetNumber(row + 1, column + 2, Math.Abs(loadCaseCalc.Coeff));
                        row += 3;
                    }
                    else
                    {
                        sheetKombinace.SetValue(row, column, loadCaseCalc.TypeOfLoadCase.ToString());
                        sheetKombinace.SetNumber(row + 1, column + 1, Math.Abs(loadCaseCalc.Coeff));
                        row += 3;
                    }
                }
                // The combination total is written on row 77 under the block's coefficient column,
                // after all of its load cases.
                sheetKombinace.SetNumber(77, column + 1, Math.Abs(combinationLoad / 1000.0));
                column += 5;
            }
        }

        /// <summary>
        /// Gives the zero-based row offset inside a group block. With user combinations it returns
        /// the loop index i. Otherwise it returns the combination's Id minus one, so fixed
        /// combinations always take the same row even when earlier ones are missing from the list.
        /// </summary>
        private static int MoveAccId(int i, CombinationCritical combination, bool userCombi)
        {
            if (userCombi)
            {
                return i;
            }
            return combination.Id - 1;
        }

        /// <summary>
        /// Snow inputs are shown only for the roof system outside DNK.
        /// </summary>
        public bool SnowDataVisible
        {
            get
            {
                if (UniversalDataSystem == UniversalDataSystem.Roof && base.CountryCode != CountryCode.DK)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The second deflection limit is shown only for the roof system in DNK, the reverse of
        /// the snow inputs.
        /// </summary>
        public bool DeflectionLimit2Visible
        {
            get
            {
                if (UniversalDataSystem == UniversalDataSystem.Roof && base.CountryCode == CountryCode.DK)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The snow module is collapsed only for ITN and visible for every other country, whatever
        /// the system.
        /// </summary>
        public Visibility SnowModuleVisible
        {
            get
            {
                if (base.CountryCode != CountryCode.ITN)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// This static brush is created once and shared by every instance of the view model.
        /// </summary>
        protected static readonly SolidColorBrush BlueBrushBeam = new SolidColorBrush(Color.FromRgb(0, 128, 176));

        /// <summary>
        /// Holds a template name as a settable string.
        /// </summary>
        public class TemplateName
        {
            public string Name { get; set; }
        }
    }
}
