/*
 * Fills the eaves-purlin loads sheet of a Syncfusion workbook from an EavesData model. The method
 * first writes roof and wall characteristic loads and national-code flags into sheet columns 42
 * and 52. It then writes the critical combination pairs from EavesController into fixed row
 * blocks, one block per combination category. Next come the load-case factors, and last a
 * per-combination breakdown of load times coefficient. Most blocks are cleared before writing, so
 * values from an earlier export don't survive when fewer rows are filled now. Every force is
 * divided by 1000 and written as an absolute value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CI.Geometry3D;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Syncfusion.XlsIO;

namespace Pelvilor.Purlins.ViewModels;

public partial class EavesViewModel : ModuleViewModel<EavesData>, INotifyDataErrorInfo, ITabEventHandler
{
    /// <summary>
    /// Only sets or clears cell contents at fixed addresses, so the worksheet must already have the
    /// expected template layout. Syncfusion's SetNumber, SetValue and Range take the row first and
    /// the column second.
    /// </summary>
    private static void WriteEavesLoads(EavesData data, IWorksheet microsoftWorksheet)
    {
        // Clears rows 6 to 19 of column 42 so that the snow row not chosen below (12 or 13) stays
        // empty. Rows 5 and 26 lie outside this range but are always overwritten.
        microsoftWorksheet.Range[6, 42, 19, 42].Clear(ExcelClearOptions.ClearContent);

        LoadData pageData = EavesDataTools.GetRoofLoad(data);
        // Loads are scaled by 1/1000 and written as magnitudes, so the sign convention of the
        // model never reaches the sheet; for example, -1500 becomes 1.5.
        microsoftWorksheet.SetNumber(5, 42, Math.Abs(pageData.DeadLoad / 1000));
        microsoftWorksheet.SetNumber(7, 42,
            Math.Abs(pageData.SupplementaryLoad / 1000));
        microsoftWorksheet.SetNumber(8, 42, Math.Abs(pageData.ImposedLoad / 1000));
        // Snow goes to row 12 when there is no snow data or the altitude is below 1000, and to row
        // 13 otherwise. For example, altitude 1200 writes row 13, and the cleared row 12 stays
        // blank.
        if (data.SnowData == null
            || data.SnowData.Altitude < 1000)
        {
            microsoftWorksheet.SetNumber(12, 42, Math.Abs(pageData.SnowLoad / 1000));
        }
        else
        {
            microsoftWorksheet.SetNumber(13, 42,
                Math.Abs(pageData.SnowLoad / 1000));
        }

        // Both accidental snow values are requested with 1 as the second argument and land in rows
        // 14 and 15.
        microsoftWorksheet.SetNumber(14, 42,
            Math.Abs(EavesController.GetSnowForBayAcc_1(data, 1) / 1000));
        microsoftWorksheet.SetNumber(15, 42,
            Math.Abs(EavesController.GetSnowForBayAcc_2(data, 1) / 1000));
        microsoftWorksheet.SetNumber(16, 42, Math.Abs(pageData.WindPressure / 1000));
        microsoftWorksheet.SetNumber(18, 42, Math.Abs(pageData.WindUplift / 1000));
        microsoftWorksheet.SetNumber(26, 42,
            Math.Abs(pageData.ImposedLoad2 / 1000));

        // Wall loads fill rows 6, 17 and 19, which sit between the roof rows in the same column.
        LoadData pageData2 = EavesDataTools.GetWallLoad(data);
        microsoftWorksheet.SetNumber(6, 42, Math.Abs(pageData2.DeadLoad / 1000));
        microsoftWorksheet.SetNumber(17, 42,
            Math.Abs(pageData2.WindPressure / 1000));
        microsoftWorksheet.SetNumber(19, 42, Math.Abs(pageData2.WindUplift / 1000));

        var withoutCa = data.CombinationsAndLoadCases.UserCombinations;
        // The sheet receives the user-combinations flag as 2 or 0 rather than as a boolean. The
        // same flag is passed to every ResolveCombinationIndex call below.
        microsoftWorksheet.SetNumber(8, 52, withoutCa ? 2 : 0);
        // Only SK projects carry the two option flags. Other countries get zeros so that the cells
        // are never left holding an earlier SK value, while the altitude is written in both
        // branches.
        if (data.CountryCode == CountryCode.SK)
        {
            microsoftWorksheet.SetNumber(3, 52,
                data.CombinationsAndLoadCases.OneRoofBuilding_SK ? 1 : 0);
            microsoftWorksheet.SetNumber(4, 52,
                data.CombinationsAndLoadCases.Psi1AndPsi2_SK ? 1 : 0);

            microsoftWorksheet.SetNumber(5, 52,
                data.SnowData?.Altitude ?? 0.0);
        }
        else
        {
            microsoftWorksheet.SetNumber(3, 52, 0.0);
            microsoftWorksheet.SetNumber(4, 52, 0.0);

            microsoftWorksheet.SetNumber(5, 52,
                data.SnowData?.Altitude ?? 0.0);
        }


        // Clears rows 6 to 15 of columns 3 to 6 and of column 9, which make up the main
        // critical-combination table.
        microsoftWorksheet.Range[6, 3, 15, 6].Clear(ExcelClearOptions.ClearContent);
        microsoftWorksheet.Range[6, 9, 15, 9].Clear(ExcelClearOptions.ClearContent);

        // Each pair couples two combinations; throughout this method Item1 is evaluated with the Z
        // loadings and Item2 with the Y loadings.
        IList<(CombinationCritical, CombinationCritical)> dataCritComb = EavesController.GetCriticalCombinations(data);
        var strengthSit1List = dataCritComb.Select(x => x.Item1).ToList();
        var strengthSit2List = dataCritComb.Select(x => x.Item2).ToList();

        // input1 is built for axis Y from the Item1 combinations, and input2 for axis Z from the
        // Item2 combinations. Their Qdd and Qud values fill rows 14 and 15 after the loop.
        InputParamsEaves input1 = EavesController.GetInputParamsEaves(data, Axis.Y, strengthSit1List);
        InputParamsEaves input2 = EavesController.GetInputParamsEaves(data, Axis.Z, strengthSit2List);

        IDictionary<TypeOfLoadCase, double> loadingZ = EavesController.GetLoadingsZ(data);
        IDictionary<TypeOfLoadCase, double> loadingY = EavesController.GetLoadingsY(data);
        // Keeps a pair only if at least one of its four evaluations (either combination, either
        // loading direction) has a maximum above zero. Pairs whose every maximum is zero or
        // negative are left out of the main table.
        var withValue = dataCritComb.Where(comb =>
                CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical>()
                {
                    comb.Item1
                }).max > 0 ||
                CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical>()
                {
                    comb.Item2
                }).max > 0 ||
                CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical>()
                {
                    comb.Item1
                }).max > 0 ||
                CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical>()
                {
                    comb.Item2
                }).max > 0)
            .ToList();

        for (var i = 0; i < withValue.Count; i++)
        {
            var item = withValue[i];

            var eval = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical>()
            {
                item.Item1
            });
            // The target row is 6 plus the offset from ResolveCombinationIndex, which receives the
            // loop index, the Item1 combination and the user-combinations flag. Column 4 gets both
            // load situations joined by the multi-load separator, and column 5 gets both
            // descriptions joined the same way.
            microsoftWorksheet.SetValue(6 + ResolveCombinationIndex(i, item.Item1, withoutCa), 4,
                $"{item.Item1.LoadSituation}{Constants.MultiLoadSeparator}{item.Item2.LoadSituation}");
            microsoftWorksheet.SetValue(6 + ResolveCombinationIndex(i, item.Item1, withoutCa), 5,
                item.Item1.Description + Constants.MultiLoadSeparator + item.Item2.Description);
            // Column 6 takes the third element of the Z evaluation of Item1, and column 9 (below)
            // takes the same element of the Y evaluation of Item2.
            microsoftWorksheet.SetNumber(6 + ResolveCombinationIndex(i, item.Item1, withoutCa), 6,
                Math.Abs(eval.Item3 / 1000));
            eval = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical>()
            {
                item.Item2
            });
            microsoftWorksheet.SetNumber(6 + ResolveCombinationIndex(i, item.Item1, withoutCa), 9,
                Math.Abs(eval.Item3 / 1000));
        }

        // These writes come after the loop, so the design values own rows 14 and 15 even if a
        // combination row was placed there. A null design combination leaves the cleared
        // description cell empty, but its magnitude is still written.
        if (input2.CombiDownloadDesignNew != null)
        {
            microsoftWorksheet.SetValue(14, 5,
                input2.CombiDownloadDesignNew.Description);
        }

        microsoftWorksheet.SetNumber(14, 6,
            Math.Abs(input2.Qdd / 1000));
        if (input2.CombiUpliftDesignNew != null)
        {
            microsoftWorksheet.SetValue(15, 5,
                input2.CombiUpliftDesignNew.Description);
        }

        microsoftWorksheet.SetNumber(15, 6,
            Math.Abs(input2.Qud / 1000));

        // Column 9 takes its design values from input1, the axis Y parameters, while column 6
        // takes them from input2.
        microsoftWorksheet.SetNumber(14, 9,
            Math.Abs(input1.Qdd / 1000));
        microsoftWorksheet.SetNumber(15, 9,
            Math.Abs(input1.Qud / 1000));

        // Basic combinations use rows 19 to 21; this block writes descriptions and values but not
        // the load-situation column 4.
        microsoftWorksheet.Range[19, 3, 21, 6].Clear(ExcelClearOptions.ClearContent);
        microsoftWorksheet.Range[19, 9, 21, 9].Clear(ExcelClearOptions.ClearContent);

        // Filtering uses only Item1's category, so a pair is placed by the category of its first
        // combination.
        var dataBasic = dataCritComb.Where(comb =>
            comb.Item1.Category == CombinationCategory.BasicEqStrength).ToList();
        for (var i = 0; i < dataBasic.Count; i++)
        {
            var item = dataBasic[i];
            var eval = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical>() { item.Item1 });
            microsoftWorksheet.SetValue(19 + ResolveCombinationIndex(i, item.Item1, withoutCa), 5,
                item.Item1.Description + Constants.MultiLoadSeparator + item.Item2.Description);
            microsoftWorksheet.SetNumber(19 + ResolveCombinationIndex(i, item.Item1, withoutCa), 6, Math.Abs(eval.Item3 / 1000));
            eval = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical>() { item.Item2 });
            microsoftWorksheet.SetNumber(19 + ResolveCombinationIndex(i, item.Item1, withoutCa), 9, Math.Abs(eval.Item3 / 1000));
        }

        // Accidental combinations use rows 26 to 33, with the same per-row layout as the basic
        // block.
        microsoftWorksheet.Range[26, 3, 33, 6].Clear(ExcelClearOptions.ClearContent);
        microsoftWorksheet.Range[26, 9, 33, 9].Clear(ExcelClearOptions.ClearContent);
        var dataAccidental = dataCritComb.Where(comb =>
            comb.Item1.Category == CombinationCategory.AccidentalEqStrength).ToList();
        for (var i = 0; i < dataAccidental.Count; i++)
        {
            var item = dataAccidental[i];
            var eval = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical>() { item.Item1 });
            microsoftWorksheet.SetValue(26 + ResolveCombinationIndex(i, item.Item1, withoutCa), 5,
                item.Item1.Description + Constants.MultiLoadSeparator + item.Item2.Description);
            microsoftWorksheet.SetNumber(26 + ResolveCombinationIndex(i, item.Item1, withoutCa), 6, Math.Abs(eval.Item3 / 1000));
            eval = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical>() { item.Item2 });
            microsoftWorksheet.SetNumber(26 + ResolveCombinationIndex(i, item.Item1, withoutCa), 9, Math.Abs(eval.Item3 / 1000));
        }

        microsoftWorksheet.Range[38, 3, 44, 6].Clear(ExcelClearOptions.ClearContent);
        microsoftWorksheet.Range[38, 9, 44, 9].Clear(ExcelClearOptions.ClearContent);
        // The list variable is reused for the temporary category, whose rows are 38 to 44.
        dataAccidental = dataCritComb.Where(comb =>
            comb.Item1.Category == CombinationCategory.TemporaryhEqStrength).ToList();

        for (var i = 0; i < dataAccidental.Count; i++)
        {
            var item = dataAccidental[i];
            var eval = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical>() { item.Item1 });
            microsoftWorksheet.SetValue(38 + ResolveCombinationIndex(i, item.Item1, withoutCa), 5,
                item.Item1.Description + Constants.MultiLoadSeparator + item.Item2.Description);
            microsoftWorksheet.SetNumber(38 + ResolveCombinationIndex(i, item.Item1, withoutCa), 6, Math.Abs(eval.Item3 / 1000));
            eval = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical>() { item.Item2 });
            microsoftWorksheet.SetNumber(38 + ResolveCombinationIndex(i, item.Item1, withoutCa), 9, Math.Abs(eval.Item3 / 1000));
        }

        microsoftWorksheet.Range[48, 3, 49, 6].Clear(ExcelClearOptions.ClearContent);
        microsoftWorksheet.Range[48, 9, 49, 9].Clear(ExcelClearOptions.ClearContent);
        // Seismic combinations use rows 48 to 49.
        dataAccidental = dataCritComb.Where(comb =>
            comb.Item1.Category == CombinationCategory.SeismicEqStrength).ToList();

        for (var i = 0; i < dataAccidental.Count; i++)
        {
            var item = dataAccidental[i];
            var eval = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical>() { item.Item1 });
            microsoftWorksheet.SetValue(48 + ResolveCombinationIndex(i, item.Item1, withoutCa), 5,
                item.Item1.Description + Constants.MultiLoadSeparator + item.Item2.Description);
            microsoftWorksheet.SetNumber(48 + ResolveCombinationIndex(i, item.Item1, withoutCa), 6, Math.Abs(eval.Item3 / 1000));
            eval = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical>() { item.Item2 });
            microsoftWorksheet.SetNumber(48 + ResolveCombinationIndex(i, item.Item1, withoutCa), 9, Math.Abs(eval.Item3 / 1000));
        }


        // The fire rows 53 to 61 are cleared even when fire resistance is off, so a later export
        // without fire data leaves this block blank.
        microsoftWorksheet.Range[53, 3, 61, 6].Clear(ExcelClearOptions.ClearContent);
        microsoftWorksheet.Range[53, 9, 61, 9].Clear(ExcelClearOptions.ClearContent);
        if (data.FireResistanceData != null &&
            data.FireResistanceData.IsFireResistance())
        {
            // The fire design parameters are built for axis Z from the Item2 combinations of all
            // critical pairs, not only the fire category.
            InputParamsEaves inputFr = EavesController.GetInputParamsFREaves(data, Axis.Z, strengthSit2List);
            var dataFire = dataCritComb.Where(comb =>
                comb.Item1.Category == CombinationCategory.FireResistanceEqStrength).ToList();

            for (var i = 0; i < dataFire.Count; i++)
            {
                var item = dataFire[i];
                var eval = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical>() { item.Item1 });
                microsoftWorksheet.SetValue(53 + ResolveCombinationIndex(i, item.Item1, withoutCa), 5,
                    item.Item1.Description + Constants.MultiLoadSeparator + item.Item2.Description);
                microsoftWorksheet.SetNumber(53 + ResolveCombinationIndex(i, item.Item1, withoutCa), 6, Math.Abs(eval.Item3 / 1000));
                eval = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical>() { item.Item2 });
                microsoftWorksheet.SetNumber(53 + ResolveCombinationIndex(i, item.Item1, withoutCa), 9, Math.Abs(eval.Item3 / 1000));
            }

            if (inputFr.CombiDownloadDesignNew != null)
            {
                microsoftWorksheet.SetValue(58, 5,
                    inputFr.CombiDownloadDesignNew.Description);
            }

            // The fire download magnitude is written to row 60 in both columns 6 and 9, and the
            // uplift magnitude only to row 61 column 9.
            microsoftWorksheet.SetNumber(60, 6,
                Math.Abs(inputFr.Qdd / 1000));
            microsoftWorksheet.SetNumber(60, 9,
                Math.Abs(inputFr.Qdd / 1000));


            if (inputFr.CombiUpliftDesignNew != null)
            {
                microsoftWorksheet.SetValue(59, 5,
                    inputFr.CombiUpliftDesignNew.Description);
            }

            microsoftWorksheet.SetNumber(61, 9,
                Math.Abs(inputFr.Qud / 1000));
        }

        // Construction and loading-phase combinations share one block, rows 65 to 68.
        var dataSelfWeight = dataCritComb.Where(comb =>
            comb.Item1.Category == CombinationCategory.ConstructionDesignSituation ||
            comb.Item1.Category == CombinationCategory.LoadingPhaseDesignSituation).ToList();

        strengthSit2List = dataSelfWeight.Select(x => x.Item1).ToList();

        input2 = EavesController.GetInputParamsEaves(data, Axis.Z, strengthSit2List);

        microsoftWorksheet.Range[65, 3, 68, 6].Clear(ExcelClearOptions.ClearContent);
        microsoftWorksheet.Range[65, 9, 68, 9].Clear(ExcelClearOptions.ClearContent);
        for (var i = 0; i < dataSelfWeight.Count; i++)
        {
            var item = dataSelfWeight[i];
            var eval = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical>() { item.Item1 });
            microsoftWorksheet.SetValue(65 + ResolveCombinationIndex(i, item.Item1, withoutCa), 5,
                item.Item1.Description + Constants.MultiLoadSeparator + item.Item2.Description);
            microsoftWorksheet.SetNumber(65 + ResolveCombinationIndex(i, item.Item1, withoutCa), 6, Math.Abs(eval.Item3 / 1000));
            // Unlike the other blocks, column 9 here comes from the first element of the same Z
            // evaluation of Item1, not from a Y evaluation of Item2.
            microsoftWorksheet.SetNumber(65 + ResolveCombinationIndex(i, item.Item1, withoutCa), 9, Math.Abs(eval.Item1 / 1000));
        }

        // Rows 30 to 55 of columns 43 to 47 hold one row per load-case type, for indices 0 to 25.
        microsoftWorksheet.Range[30, 43, 55, 47].Clear(ExcelClearOptions.ClearContent);
        // The index is cast to TypeOfLoadCase, so row 30 + n belongs to enum value n; for example,
        // value 3 maps to row 33. Missing load cases and NaN factors leave their cells blank
        // because the range was just cleared.
        for (var index = 0; index <= 25; index++)
        {
            LoadCase itemLoadCase = data.CombinationsAndLoadCases.LoadCases
                .FirstOrDefault(lc => lc.TypeOfLoadCase == (TypeOfLoadCase)index);
            if (itemLoadCase != null)
            {
                if (!float.IsNaN(itemLoadCase.Gamma))
                {
                    // Columns 43 to 47 hold Gamma, ξ, Psi0, Psi1 and Psi2 in that order.
                    microsoftWorksheet.SetNumber(30 + index, 43, itemLoadCase.Gamma);
                }

                if (!float.IsNaN(itemLoadCase.ξ))
                {
                    microsoftWorksheet.SetNumber(30 + index, 44, itemLoadCase.ξ);
                }

                if (!float.IsNaN(itemLoadCase.Psi0))
                {
                    microsoftWorksheet.SetNumber(30 + index, 45, itemLoadCase.Psi0);
                }

                if (!float.IsNaN(itemLoadCase.Psi1))
                {
                    microsoftWorksheet.SetNumber(30 + index, 46, itemLoadCase.Psi1);
                }

                if (!float.IsNaN(itemLoadCase.Psi2))
                {
                    microsoftWorksheet.SetNumber(30 + index, 47, itemLoadCase.Psi2);
                }
            }
        }

        // The breakdown area spans rows 59 to 77 and sheet columns 18 to 47.
        microsoftWorksheet.Range[59, 18, 77, 47].Clear(ExcelClearOptions.ClearContent);

        // Because SetNumber takes the row first, the variable column walks down rows 59, 62, 65
        // and so on, while rowFormula selects the sheet column. Each pair uses two columns for Z
        // and one for Y, then advances 5 columns: pair k uses columns 18+5k, 19+5k and 20+5k. At
        // most six pairs are written.
        int rowFormula = 18;
        for (int i1 = 0; i1 < dataCritComb.Count && i1 < 6; i1++)
        {
            int column = 59;
            var itemComb = dataCritComb[i1];
            double sumForm10 = 0.0;
            microsoftWorksheet.AddCombiType(column - 1, rowFormula, itemComb.Item1);
            LoadCaseCalc loadCase;
            for (int i2 = 0; i2 < itemComb.Item1.LoadCase.Count; i2++)
            {
                loadCase = itemComb.Item1.LoadCase[i2];
                // Load cases with no Z loading are skipped without advancing the row, so the kept
                // cases are packed together. The name goes in the pair's first column, and the
                // load and its coefficient go in the next column, on two consecutive rows.
                if (!loadingZ.ContainsKey(loadCase.TypeOfLoadCase))
                    continue;
                microsoftWorksheet.SetValue(column, rowFormula, $"{loadCase.TypeOfLoadCase}");
                microsoftWorksheet.SetNumber(column, rowFormula + 1, Math.Abs(loadingZ[loadCase.TypeOfLoadCase] / 1000));
                microsoftWorksheet.SetNumber(column + 1, rowFormula + 1, Math.Abs(loadCase.Coeff));
                // The sum uses the signed load and coefficient and takes the magnitude only at the
                // end. For example, loads -2000 and 500 with coefficients 1.35 and 1.5 give -2700
                // + 750 = -1950, which is written as 1.95 in row 77.
                sumForm10 += loadingZ[loadCase.TypeOfLoadCase] * loadCase.Coeff;
                column += 3;
            }
            microsoftWorksheet.SetNumber(77, rowFormula + 1, Math.Abs((sumForm10 / 1000)));

            // Moves to the pair's Y column, which holds values and coefficients but no load-case
            // names.
            rowFormula += 2;

            column = 59;
            double sumForm11 = 0.0;
            for (int i2 = 0; i2 < itemComb.Item2.LoadCase.Count; i2++)
            {
                loadCase = itemComb.Item2.LoadCase[i2];
                if (!loadingY.ContainsKey(loadCase.TypeOfLoadCase))
                    continue;
                microsoftWorksheet.SetNumber(column, rowFormula, Math.Abs(loadingY[loadCase.TypeOfLoadCase] / 1000));
                microsoftWorksheet.SetNumber(column + 1, rowFormula, Math.Abs(loadCase.Coeff));
                sumForm11 += loadingY[loadCase.TypeOfLoadCase] * loadCase.Coeff;
                column += 3;
            }

            microsoftWorksheet.SetNumber(77, rowFormula, Math.Abs((sumForm11 / 1000)));

            // Skips past the Y column so the next pair starts 5 columns after the previous one.
            rowFormula += 3;
        }
    }
}
