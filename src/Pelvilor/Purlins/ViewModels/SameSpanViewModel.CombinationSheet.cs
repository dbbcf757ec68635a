/*
 * Fills fixed cells of a Syncfusion XlsIO worksheet with a same-span purlin's input loads, its
 * critical load combinations and their partial factors. FillCombinationSheet works block by block:
 * it clears a cell range, then writes into it. Each group of combinations is picked by text in its
 * Description and evaluated one at a time with CombiProvider.EvaluateNew. Within a block, the row
 * comes from the list position when user combinations are on, or from the combination Id
 * otherwise. Most numbers are written as absolute values scaled by 1/1000.
 * WriteConnectionStiffness writes the connection stiffness pair or zeros, depending on the input
 * mode.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        /// <summary>
        /// Every write goes to a hard-coded cell, so the order of blocks only matters where two
        /// writes hit the same cell; the later write wins.
        /// </summary>
        private static void FillCombinationSheet(SameSpanData data, IWorksheet sheet, IList<CombinationCritical> criticalCombinations, InputParams inputParamsDesign, IDictionary<TypeOfLoadCase, double> loadCaseValues)
        {          
            // Only rows 6–19 of column 42 are cleared, so rows 5 and 26 of that column keep their
            // old content until the writes below overwrite them.
            sheet.Range[6, 42, 19, 42].Clear(ExcelClearOptions.ClearContent);
            sheet.Range[6, 3, 14, 6].Clear(ExcelClearOptions.ClearContent);
            sheet.Range[6, 9, 14, 9].Clear(ExcelClearOptions.ClearContent);
            sheet.SetNumber(5, 42, Math.Abs(data.DeadLoad / 1000d));
            sheet.SetNumber(7, 42, Math.Abs(data.SupplementaryLoad / 1000d));
            sheet.SetNumber(8, 42, Math.Abs(data.ImposedLoad / 1000d));
            sheet.SetNumber(26, 42, Math.Abs(data.ImposedLoad2 / 1000d));

            // With no snow data, or an altitude below 1000, the snow load goes to row 12;
            // otherwise it goes to row 13. For example, an altitude of 1200 puts it in row 13 and
            // leaves row 12 empty.
            if (data.SnowData is null || data.SnowData.Altitude < 1000)
            {
                sheet.SetNumber(12, 42, Math.Abs(data.SnowLoad / 1000d));
            }
            else
            {
                sheet.SetNumber(13, 42, Math.Abs(data.SnowLoad / 1000d));
            }

            // Both bay accumulation snow values come from the controller with an argument of 1 and
            // are scaled and made absolute like the other loads.
            sheet.SetNumber(14, 42, Math.Abs(SameSpanController.GetSnowForBayAcc_1(data, 1) / 1000d));
            sheet.SetNumber(15, 42, Math.Abs(SameSpanController.GetSnowForBayAcc_2(data, 1) / 1000d));
            sheet.SetNumber(16, 42, Math.Abs(data.WindPressure / 1000d));
            sheet.SetNumber(18, 42, Math.Abs(data.WindUplift / 1000d));

            bool userComb = data.CombinationsAndLoadCases.UserCombinations;

            // string.Contains is ordinal and case-sensitive, and a description holding both
            // "positive" and "negative" is excluded here, so it appears only in the negative
            // block.
            var positive = criticalCombinations.Where(o => o.Description.Contains("positive") && !o.Description.Contains("negative")).ToList();

            int row;
            for (int i = 0; i < positive.Count; i++)
            {
                var item = positive[i];

                // EvaluateNew gets a one-item list so that its result belongs to this combination
                // alone. Item3 goes to column 6 and Item1 to column 9.
                var valuesMax = CombiProvider.EvaluateNew(loadCaseValues, new List<CombinationCritical>() { item });
                // With user combinations the rows run 6, 7, 8 and so on in list order; otherwise
                // the Id sets the row, so Id 3 lands in row 8 whatever its position in the list.
                row = 6 + (userComb ? i : item.Id - 1);
                sheet.SetValue(row, 5, item.Description);
                sheet.SetNumber(row, 6, Math.Abs(valuesMax.Item3 / 1000d));
                sheet.SetNumber(row, 9, Math.Abs(valuesMax.Item1 / 1000d));
            }

            // This is written after the positive loop, so it replaces anything that loop placed in
            // row 14. Qdd goes into both column 6 and column 9.
            if (!(inputParamsDesign.CombiDownloadDesignNew is null))
            {
                sheet.SetValue(14, 5, inputParamsDesign.CombiDownloadDesignNew.Description);
                sheet.SetNumber(14, 6, Math.Abs(inputParamsDesign.Qdd / 1000d));
                sheet.SetNumber(14, 9, Math.Abs(inputParamsDesign.Qdd / 1000d));
            }

            // Only column 9 receives Qud; column 6 of row 15 stays as the loop or the clear left
            // it.
            if (!(inputParamsDesign.CombiUpliftDesignNew is null))
            {
                sheet.SetValue(15, 5, inputParamsDesign.CombiUpliftDesignNew.Description);
                sheet.SetNumber(15, 9, Math.Abs(inputParamsDesign.Qud / 1000d));
            }

            sheet.Range[19, 3, 21, 6].Clear(ExcelClearOptions.ClearContent);
            sheet.Range[19, 9, 21, 9].Clear(ExcelClearOptions.ClearContent);

            // Negative combinations start at row 19, below the cleared range for the positive
            // block, and follow the same row rule.
            var negative = criticalCombinations.Where(o => o.Description.Contains("negative")).ToList();

            for (int i = 0; i < negative.Count; i++)
            {
                var item = negative[i];

                var valuesMax = CombiProvider.EvaluateNew(loadCaseValues, new List<CombinationCritical>() { item });

                row = 19 + (userComb ? i : item.Id - 1);
                sheet.SetValue(row, 5, item.Description);
                sheet.SetNumber(row, 6, Math.Abs(valuesMax.Item3 / 1000d));
                sheet.SetNumber(row, 9, Math.Abs(valuesMax.Item1 / 1000d));
            }

            sheet.Range[26, 3, 34, 6].Clear(ExcelClearOptions.ClearContent);
            sheet.Range[26, 9, 34, 9].Clear(ExcelClearOptions.ClearContent);

            // The same pattern repeats for each block below: clear the range, filter by
            // description text, then evaluate and write each match at its base row plus its
            // offset.
            var accSmall = criticalCombinations.Where(o => o.Description.Contains("ACC: Small uplift")).ToList();
            for (int i = 0; i < accSmall.Count; i++)
            {
                var item = accSmall[i];

                var valuesMax = CombiProvider.EvaluateNew(loadCaseValues, new List<CombinationCritical>() { item });
                sheet.SetValue(26 + (userComb ? i : item.Id - 1), 5, item.Description);
                sheet.SetNumber(26 + (userComb ? i : item.Id - 1), 6, Math.Abs(valuesMax.Item3 / 1000d));
                sheet.SetNumber(26 + (userComb ? i : item.Id - 1), 9, Math.Abs(valuesMax.Item1 / 1000d));
            }

            sheet.Range[38, 3, 44, 6].Clear(ExcelClearOptions.ClearContent);
            sheet.Range[38, 9, 44, 9].Clear(ExcelClearOptions.ClearContent);

            // accSmall is reused for the rain combinations; the earlier list is no longer needed
            // after its loop.
            accSmall = criticalCombinations.Where(o => o.Description.Contains("ACC: rain")).ToList();
            for (int i = 0; i < accSmall.Count; i++)
            {
                var item = accSmall[i];

                var valuesMax = CombiProvider.EvaluateNew(loadCaseValues, new List<CombinationCritical>() { item });
                sheet.SetValue(38 + (userComb ? i : item.Id - 1), 5, item.Description);
                sheet.SetNumber(38 + (userComb ? i : item.Id - 1), 6, Math.Abs(valuesMax.Item3 / 1000d));
                sheet.SetNumber(38 + (userComb ? i : item.Id - 1), 9, Math.Abs(valuesMax.Item1 / 1000d));
            }

            sheet.Range[46, 3, 47, 6].Clear(ExcelClearOptions.ClearContent);
            sheet.Range[46, 9, 47, 9].Clear(ExcelClearOptions.ClearContent);

            // Rows for this block start at 48, so Id 1 lands in row 48 rather than at the top of
            // the cleared range at row 46.
            accSmall = criticalCombinations.Where(o => o.Description.Contains("SLS: Comb.1")).ToList();
            for (int i = 0; i < accSmall.Count; i++)
            {
                var item = accSmall[i];

                var valuesMax = CombiProvider.EvaluateNew(loadCaseValues, new List<CombinationCritical>() { item });
                sheet.SetValue(48 + (userComb ? i : item.Id - 1), 5, item.Description);
                sheet.SetNumber(48 + (userComb ? i : item.Id - 1), 6, Math.Abs(valuesMax.Item3 / 1000d));
                sheet.SetNumber(48 + (userComb ? i : item.Id - 1), 9, Math.Abs(valuesMax.Item1 / 1000d));
            }

            sheet.Range[53, 3, 61, 6].Clear(ExcelClearOptions.ClearContent);
            sheet.Range[53, 9, 61, 9].Clear(ExcelClearOptions.ClearContent);

            // Without fire resistance data, or when IsFireResistance returns false, rows 53–61
            // stay cleared.
            if (!(data.FireResistanceData is null))
            {
                if (data.FireResistanceData.IsFireResistance())
                {
                    // The fire design parameters are computed from the same critical list and are
                    // used only for rows 60 and 61.
                    var inputParamsFR = SameSpanController.GetInputParamsFR(data, criticalCombinations, null);
                    var accBig = criticalCombinations.Where(o => o.Description.Contains("FR")).ToList();
                    for (int i = 0; i < accBig.Count; i++)
                    {
                        var item = accBig[i];
                        var valuesMax = CombiProvider.EvaluateNew(loadCaseValues, new List<CombinationCritical>() { item });
                        sheet.SetValue(53 + (userComb ? i : item.Id - 1), 5, item.Description);
                        sheet.SetNumber(53 + (userComb ? i : item.Id - 1), 6, Math.Abs(valuesMax.Item3 / 1000d));
                        sheet.SetNumber(53 + (userComb ? i : item.Id - 1), 9, Math.Abs(valuesMax.Item1 / 1000d));
                    }
                    // Qdd fills both columns 6 and 9 of row 60. Qud is written to row 61 even when
                    // there is no uplift combination whose description could be written.
                    sheet.SetValue(60, 5, inputParamsFR.CombiDownloadDesignNew.Description);
                    sheet.SetNumber(60, 6, Math.Abs(inputParamsFR.Qdd / 1000d));
                    sheet.SetNumber(60, 9, Math.Abs(inputParamsFR.Qdd / 1000d));
                    if (!(inputParamsFR.CombiUpliftDesignNew is null))
                    {
                        sheet.SetValue(61, 5, inputParamsFR.CombiUpliftDesignNew.Description);
                    }
                    sheet.SetNumber(61, 9, Math.Abs(inputParamsFR.Qud / 1000d));
                }
            }

            sheet.Range[65, 3, 68, 6].Clear(ExcelClearOptions.ClearContent);
            sheet.Range[65, 9, 68, 9].Clear(ExcelClearOptions.ClearContent);

            // Impact/push combinations go to rows 65–68 by the same row rule.
            accSmall = criticalCombinations.Where(o => o.Description.Contains("Im-Push")).ToList();
            for (int i = 0; i < accSmall.Count; i++)
            {
                var item = accSmall[i];

                var valuesMax = CombiProvider.EvaluateNew(loadCaseValues, new List<CombinationCritical>() { item });
                sheet.SetValue(65 + (userComb ? i : item.Id - 1), 5, item.Description);
                sheet.SetNumber(65 + (userComb ? i : item.Id - 1), 6, Math.Abs(valuesMax.Item3 / 1000d));
                sheet.SetNumber(65 + (userComb ? i : item.Id - 1), 9, Math.Abs(valuesMax.Item1 / 1000d));
            }

            // The factor table holds one row per load case type, from row 30, with columns 43–47
            // for Gamma, ξ, Psi0, Psi1 and Psi2.
            sheet.Range[30, 43, 55, 47].Clear(ExcelClearOptions.ClearContent);

            // Each integer is cast to TypeOfLoadCase, and its factors go to row 30 + i; enum value
            // 4 goes to row 34. Only the first load case of each type is used, and a missing type
            // leaves its row blank.
            for (int i = 0; i <= 25; i++)
            {
                var loadCase = data.CombinationsAndLoadCases.LoadCases.FirstOrDefault(o => o.TypeOfLoadCase == (TypeOfLoadCase)i);

                if (loadCase is null)
                {
                    continue;
                }

                // A NaN factor is skipped, so its cell stays empty after the clear above rather
                // than showing NaN.
                if (!float.IsNaN(loadCase.Gamma))
                {
                    sheet.SetNumber(30 + i, 43, loadCase.Gamma);
                }

                if (!float.IsNaN(loadCase.ξ))
                {
                    sheet.SetNumber(30 + i, 44, loadCase.ξ);
                }

                if (!float.IsNaN(loadCase.Psi0))
                {
                    sheet.SetNumber(30 + i, 45, loadCase.Psi0);
                }

                if (!float.IsNaN(loadCase.Psi1))
                {
                    sheet.SetNumber(30 + i, 46, loadCase.Psi1);
                }

                if (!float.IsNaN(loadCase.Psi2))
                {
                    sheet.SetNumber(30 + i, 47, loadCase.Psi2);
                }
            }

            // This cell is 2 when user combinations are on and 0 otherwise.
            sheet.SetNumber(8, 52, userComb ? 2 : 0);

            // The _SK options are written only for SK; every other country gets 0 for both, and
            // altitude is written whatever the country.
            if (data.CountryCode == CountryCode.SK)
            {
                sheet.SetNumber(3, 52, data.CombinationsAndLoadCases.OneRoofBuilding_SK ? 1 : 0);
                sheet.SetNumber(4, 52, data.CombinationsAndLoadCases.Psi1AndPsi2_SK ? 1 : 0);
                if (!(data.SnowData is null))
                {
                    sheet.SetNumber(5, 52, data.SnowData.Altitude);
                }
            }
            else
            {
                sheet.SetNumber(3, 52, 0);
                sheet.SetNumber(4, 52, 0);
                if (!(data.SnowData is null))
                {
                    sheet.SetNumber(5, 52, data.SnowData.Altitude);
                }
            }

            // The breakdown area covers rows 58–77 across six bands of five columns each, starting
            // at column 18.
            sheet.Range[59, 18, 77, 47].Clear(ExcelClearOptions.ClearContent);
            var colDesign = 18;
            // Only the first six entries of the unfiltered critical list are broken down. They go
            // in list order into bands starting at columns 18, 23, 28, 33, 38 and 43.
            for (int i = 0; i < criticalCombinations.Count; i++)
            {
                var row1 = 59;
                if (i >= 6)
                {
                    break;
                }
                var item = criticalCombinations[i];
                double reliability = 0;
                double nonreliability = 0;
                // The combination type goes one row above the first load case row, in row 58.
                sheet.AddCombiType(row1 - 1, colDesign, item);
                for (int j = 0; j < item.LoadCase.Count; j++)
                {
                    var itemLoad = item.LoadCase[j];

                    // A load case without a value is skipped and does not move row1, so the next
                    // case takes its slot.
                    if (!loadCaseValues.ContainsKey(itemLoad.TypeOfLoadCase))
                    {
                        continue;
                    }

                    // R and R2 add to nonreliability, and their coefficient goes one column
                    // further right than the others. Each case uses three rows: name and value at
                    // row1, coefficient at row1 + 1.
                    if (itemLoad.TypeOfLoadCase == TypeOfLoadCase.R || itemLoad.TypeOfLoadCase == TypeOfLoadCase.R2)
                    {
                        sheet.SetValue(row1, colDesign, itemLoad.TypeOfLoadCase.ToString());
                        sheet.SetNumber(row1, colDesign + 1, Math.Abs(loadCaseValues[itemLoad.TypeOfLoadCase] / 1000d));
                        sheet.SetNumber(row1 + 1, colDesign + 2, Math.Abs(itemLoad.Coeff));
                        nonreliability += loadCaseValues[itemLoad.TypeOfLoadCase] * itemLoad.Coeff;
                        row1 += 3;
                    }
                    else
                    {
                        sheet.SetValue(row1, colDesign, itemLoad.TypeOfLoadCase.ToString());
                        sheet.SetNumber(row1, colDesign + 1, Math.Abs(loadCaseValues[itemLoad.TypeOfLoadCase] / 1000d));
                        sheet.SetNumber(row1 + 1, colDesign + 1, Math.Abs(itemLoad.Coeff));
                        // Sums are built from raw values. A value of 2000 with Coeff 1.35 adds
                        // 2700, which shows as 2.7 in row 77.
                        reliability += loadCaseValues[itemLoad.TypeOfLoadCase] * itemLoad.Coeff;
                        row1 += 3;
                    }
                }
                // Row 77 holds both totals for the band; the load case rows run 59, 62, 65 and so
                // on above it.
                sheet.SetNumber(77, colDesign + 1, Math.Abs(reliability / 1000d));
                sheet.SetNumber(77, colDesign + 2, Math.Abs(nonreliability / 1000d));
                colDesign += 5;
            }
        }

        /// <summary>
        /// Returns the list position for user combinations, or Id minus one otherwise; Id 5 gives
        /// 4.
        /// </summary>
        private static int GetRowOffset(int i, CombinationCritical item, bool userComb) => userComb ? i : item.Id - 1;

        /// <summary>
        /// With extended input and a stiffness present, c and Stiffness / 1e6 go to row 30, columns
        /// 25–26. With extended input and no stiffness, those cells are left untouched. Without
        /// extended input, both are set to 0.
        /// </summary>
        private void WriteConnectionStiffness(ProfileResult results, SameSpanData data, IWorksheet sheet)
        {
            //Connection stiffness
            if (data.IsExtendedInput)
            {
                if (!(results.ConnectionStiffness is null))
                {
                    sheet.SetNumber(30, 25, results.ConnectionStiffness.c);
                    sheet.SetNumber(30, 26, results.ConnectionStiffness.Stiffness / 1000000d);
                }
            }
            else
            {
                sheet.SetNumber(30, 25, 0);
                sheet.SetNumber(30, 26, 0);
            }
        }
    }
}
