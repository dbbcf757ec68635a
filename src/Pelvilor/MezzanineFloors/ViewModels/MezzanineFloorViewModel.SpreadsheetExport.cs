/*
 * Writes mezzanine floor load combinations and beam and girder results into fixed cells of
 * spreadsheet worksheets, and keeps a few view-state properties for the floor beam screen.
 * Combinations are split by formula kind and situation. Each one is evaluated on its own against
 * the load values, and its description and absolute extremes are written at a row chosen either by
 * list position or by combination Id. Beam and girder results come from the entry at each result
 * set's selected index, and fire-resistance values are added only when present. The girder export
 * also builds a sorted list of beam positions and uses it to give each section force the length of
 * its interval. Changing the floor beam view redraws the scene, which rebuilds either the three
 * whole-beam scenes or the single detail scene.
 */
using CI;
using Microsoft.Win32;
using Pelvilor.Common;using Pelvilor.Common.Helpers;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.Spreadsheet;
using System.Windows;
using System.Windows.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
    {
        public FloorBeamViewEnum FloorBeamView
        {
            get
            {
                return floorBeamView;
            } set
            {
                // DrawScene runs on every assignment, after the new value is stored, so the redraw
                // reads the updated view.
                Set(nameof(FloorBeamView), ref floorBeamView, value);
                DrawScene();
            }
        }

        public Visibility ResultsVisibility
        {
            get
            {
                return resultsVisibility;
            }

            // Only this view model can change the visibility; bindings can read it but not write
            // it.
            private set
            {
                Set(() => ResultsVisibility, ref resultsVisibility, value);
            }
        }

        /// <summary>
        /// Looks up the girder profile's characteristics by name in the profile table for the
        /// current country code.
        /// </summary>
        private ProfileChars ProfileGirderBeam => ProfilesI.GetInstance(CountryCode)[ProfileGirderBeamName];

        public Visibility LateralBucklingLengthCanBeChanged
        {
            get
            {
                // Lateral buckling length is shown only when the "talvedex" argument is on the
                // command line and the beam has the common stability restriction.
                if (CommandLineArgs.Contains("talvedex") && BeamStabRest == StabilityRestriction.Common)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public BeamConnPlateThicknessEnum BeamConnPlateThicknessE
        {
            // Maps the thickness in metres to the enum by its integer value in millimetres, so
            // 0.008 becomes 8. Convert.ToInt32 rounds to the nearest integer rather than
            // truncating, which absorbs floating-point error such as 7.9999999.
            get { return (BeamConnPlateThicknessEnum)Convert.ToInt32(BeamConnPlateThickness * 1000); }
            // The reverse mapping divides the enum's integer value by 1000.0, so the member with
            // value 10 gives a thickness of 0.010.
            set { BeamConnPlateThickness = (int)value / 1000.0; }
        }

        /// <summary>
        /// Every block below follows the same pattern: clear its cells, filter the combinations of
        /// one kind, evaluate each combination alone with CombiProvider.EvaluateNew, and write its
        /// description and the absolute max and min divided by 1000. Clearing first keeps rows from
        /// an earlier export from surviving when fewer combinations exist now.
        /// </summary>
        private static void FillCombinationsToExcel(MezzanineFloorsData data, ISpreadsheetWorksheet sheetKombinace, IList<CombinationCritical> combinations, InputParams param, IDictionary<TypeOfLoadCase, double> loads)
        {
            sheetKombinace.ClearContent(6, 42, 19, 42);
            sheetKombinace.ClearContent(6, 3, 14, 6);
            sheetKombinace.ClearContent(6, 9, 14, 9);
            // In user-combination mode, rows follow list position. Otherwise they follow
            // combination Id (see MoveAccId).
            bool usrcombi = data.CombinationsAndLoadCases.UserCombinations;

            // The raw load values are scaled by 1000 and their sign is dropped, so the sheet holds
            // magnitudes only.
            sheetKombinace.SetNumber(5, 42, Math.Abs(data.DeadLoad / 1000));   // G
            sheetKombinace.SetNumber(7, 42, Math.Abs(data.SuplementaryLoad / 1000)); // Dp

            // Only the cell matching the loading area receives the live load, so at most one of
            // the three live-load cells is filled. Any other area leaves all three unwritten.
            switch (data.LoadingArea)  // LIVE LOAD
            {
                case LoadingArea.LivingArea:
                    sheetKombinace.SetNumber(9, 42, Math.Abs(data.LiveLoad / 1000));  // QA
                    break;
                case LoadingArea.Offices:
                    sheetKombinace.SetNumber(10, 42, Math.Abs(data.LiveLoad / 1000)); // QB
                    break;
                case LoadingArea.ShoppingArea:
                    sheetKombinace.SetNumber(11, 42, Math.Abs(data.LiveLoad / 1000)); // QC
                    break;
            }
            
            // ULS
            var combiUls = combinations.Where(c => c.CombinationFormula == CombinationFormula.FormulaOneULS || c.CombinationFormula == CombinationFormula.FormulaTwoULS).ToList();
            for (int i = 0; i < combiUls.Count; i++)
            {
                CombinationCritical combination = combiUls[i];

                // Passing a one-element list makes max and min the extremes of this combination
                // alone, not of the whole set.
                var ser = CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                // Example: generated combinations with Id 3 land at row 6 + 2 = 8. In user mode,
                // the third ULS entry (i = 2) lands at the same row.
                sheetKombinace.SetValue(6 + MoveAccId(i, combination, usrcombi), 5, combination.Description);
                sheetKombinace.SetNumber(6 + MoveAccId(i, combination, usrcombi), 6, Math.Abs(ser.max / 1000));
                sheetKombinace.SetNumber(6 + MoveAccId(i, combination, usrcombi), 9, Math.Abs(ser.min / 1000));

            }
            
            // The governing download and uplift design combinations go to fixed rows 14 and 15,
            // after the ULS rows. Uplift fills only the min column, with Qud.
            if (param.CombiDownloadDesignNew != null)
            {
                sheetKombinace.SetValue(14, 5, param.CombiDownloadDesignNew.Description);
                sheetKombinace.SetNumber(14, 6, Math.Abs(param.Qdd / 1000));
                sheetKombinace.SetNumber(14, 9, Math.Abs(param.Qdd / 1000));
            }
            if (param.CombiUpliftDesignNew != null)
            {
                sheetKombinace.SetValue(15, 5, param.CombiUpliftDesignNew.Description);
                sheetKombinace.SetNumber(15, 9, Math.Abs(param.Qud / 1000));
            }

            // SLS
            sheetKombinace.ClearContent(19, 3, 21, 6);
            sheetKombinace.ClearContent(19, 9, 21, 9);
            // SLS rows start at offset 19. Only combinations whose formula is exactly SLS are
            // included.
            var combiSls = combinations.Where(c => c.CombinationFormula == CombinationFormula.SLS).ToList();
            for (int i = 0; i < combiSls.Count; i++)
            {
                CombinationCritical combination = combiSls[i];

                var ser = CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(19 + MoveAccId(i, combination, usrcombi), 5, combination.Description);
                sheetKombinace.SetNumber(19 + MoveAccId(i, combination, usrcombi), 6, Math.Abs(ser.max / 1000));
                sheetKombinace.SetNumber(19 + MoveAccId(i, combination, usrcombi), 9, Math.Abs(ser.min / 1000));
            }

            // Frequent
            sheetKombinace.ClearContent(26, 3, 34, 6);
            sheetKombinace.ClearContent(26, 9, 34, 9);
            // Frequent combinations use rows from offset 26.
            var combiFrequent = combinations.Where(c => c.CombinationFormula == CombinationFormula.Frequent).ToList();
            for (int i = 0; i < combiFrequent.Count; i++)
            {
                CombinationCritical combination = combiFrequent[i];

                var ser = CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(26 + MoveAccId(i, combination, usrcombi), 5, combination.Description);
                sheetKombinace.SetNumber(26 + MoveAccId(i, combination, usrcombi), 6, Math.Abs(ser.max / 1000));
                sheetKombinace.SetNumber(26 + MoveAccId(i, combination, usrcombi), 9, Math.Abs(ser.min / 1000));
            }

            // Quasi-permanent
            sheetKombinace.ClearContent(38, 3, 44, 6);
            sheetKombinace.ClearContent(38, 9, 44, 9);
            // DefaultSLS combinations are split by deflection direction. Upwards ones go to the
            // block from offset 38, and downwards ones are written from offset 48 in the next
            // block.
            var combiQuasiPermanent = combinations.Where(c => c.CombinationFormula == CombinationFormula.DefaultSLS && c.DeflectionDirection == DeflectionDirection.Upwards).ToList();
            for (int i = 0; i <  combiQuasiPermanent.Count; i++)
            {
                var combination = combiQuasiPermanent[i];

                var ser = CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(38 + MoveAccId(i, combination, usrcombi), 5, combination.Description);
                sheetKombinace.SetNumber(38 + MoveAccId(i, combination, usrcombi), 6, Math.Abs(ser.max / 1000));
                sheetKombinace.SetNumber(38 + MoveAccId(i, combination, usrcombi), 9, Math.Abs(ser.min / 1000));
            }

            // Deflection
            sheetKombinace.ClearContent(46, 3, 47, 6);
            sheetKombinace.ClearContent(46, 9, 47, 9);
            // The list variable is reused for the downwards-deflection combinations.
            combiQuasiPermanent = combinations.Where(c => c.CombinationFormula == CombinationFormula.DefaultSLS && c.DeflectionDirection == DeflectionDirection.Downwards).ToList();
            for (int i = 0; i < combiQuasiPermanent.Count; i++)
            {
                var combination = combiQuasiPermanent[i];

                var ser = CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(48 + MoveAccId(i, combination, usrcombi), 5, combination.Description);
                sheetKombinace.SetNumber(48 + MoveAccId(i, combination, usrcombi), 6, Math.Abs(ser.max / 1000));
                sheetKombinace.SetNumber(48 + MoveAccId(i, combination, usrcombi), 9, Math.Abs(ser.min / 1000));
            }


            // Fire
            sheetKombinace.ClearContent(53, 3, 61, 6);
            sheetKombinace.ClearContent(53, 9, 61, 9);
            // Fire combinations are written only when fire-resistance data exists and reports fire
            // resistance as active. Otherwise the cleared block stays empty.
            if(data.FireResistanceData != null && data.FireResistanceData.IsFireResistance())
            {
                // Fire-specific input parameters supply the governing download and uplift design
                // values for rows 60 and 61.
                InputParams paramFR = Controller.GetInputParamsFR(data, combinations);

                // Accidental combinations whose situation is GammaQd or GammaUniform are treated
                // as fire combinations.
                var combiFire = combinations.Where(c => c.CombinationFormula == CombinationFormula.DefaultAccidental && (c.LoadSituation == LoadSituationType.GammaQd || c.LoadSituation == LoadSituationType.GammaUniform)).ToList();
                for (int i = 0; i < combiFire.Count; i++)
                {
                    var combination = combiFire[i];

                    var ser = CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                    sheetKombinace.SetValue(53 + MoveAccId(i, combination, usrcombi), 5, combination.Description);
                    sheetKombinace.SetNumber(53 + MoveAccId(i, combination, usrcombi), 6, Math.Abs(ser.max / 1000));
                    sheetKombinace.SetNumber(53 + MoveAccId(i, combination, usrcombi), 9, Math.Abs(ser.min / 1000));
                }

                // Inside this branch the download design combination is written unconditionally.
                // The uplift row is written only when an uplift combination exists.
                sheetKombinace.SetValue(60, 5, paramFR.CombiDownloadDesignNew.Description);
                sheetKombinace.SetNumber(60, 6, Math.Abs(paramFR.Qdd / 1000));
                sheetKombinace.SetNumber(60, 9, Math.Abs(paramFR.Qdd / 1000));
                if (paramFR.CombiUpliftDesignNew != null)
                {
                    sheetKombinace.SetValue(61, 5, paramFR.CombiUpliftDesignNew.Description);
                    sheetKombinace.SetNumber(61, 9, Math.Abs(paramFR.Qud / 1000));
                }
            }

            // Acc
            sheetKombinace.ClearContent(65, 3, 68, 6);
            sheetKombinace.ClearContent(65, 9, 68, 9);
            // The remaining accidental combinations, with Accidental or AccidentPartly situations,
            // fill the block from offset 65.
            var combiAcc = combinations.Where(c => c.CombinationFormula == CombinationFormula.DefaultAccidental && (c.LoadSituation == LoadSituationType.Accidental || c.LoadSituation == LoadSituationType.AccidentPartly)).ToList();
            for (int i = 0; i < combiAcc.Count; i++)
            {
                var combination = combiAcc[i];

                var ser = CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(65 + MoveAccId(i, combination, usrcombi), 5, combination.Description);
                sheetKombinace.SetNumber(65 + MoveAccId(i, combination, usrcombi), 6, Math.Abs(ser.max / 1000));
                sheetKombinace.SetNumber(65 + MoveAccId(i, combination, usrcombi), 9, Math.Abs(ser.min / 1000));
            }

            sheetKombinace.ClearContent(30, 43, 53, 47);
            // The loop covers load case type values 0 through 25, and each value maps to offset 30
            // + value. For example, type value 3 goes to 33. Only the first load case of each type
            // is used. Types with no load case leave their cleared cells empty.
            for (int iLc = 0; iLc <= 25; iLc++)
            {
                var cat = data.CombinationsAndLoadCases.LoadCases.FirstOrDefault(l => (int)l.TypeOfLoadCase == iLc);

                if (cat != null)
                {
                    // A NaN factor means the factor is not defined, so its cell is left blank
                    // rather than filled with NaN.
                    if (!float.IsNaN(cat.Gamma))
                    {
                        sheetKombinace.SetNumber(30 + iLc, 43, cat.Gamma); // Gamma ULS
                    }

                    if (!float.IsNaN(cat.ξ))
                    {
                        sheetKombinace.SetNumber(30 + iLc, 44, cat.ξ);    // Gamma XI
                    }

                    if (!float.IsNaN(cat.Psi0))
                    {
                        sheetKombinace.SetNumber(30 + iLc, 45, cat.Psi0); // Gamma psi-0
                    }

                    if (!float.IsNaN(cat.Psi1))
                    {
                        sheetKombinace.SetNumber(30 + iLc, 46, cat.Psi1); // Gamma psi-1
                    }

                    if (!float.IsNaN(cat.Psi2))
                    {
                        sheetKombinace.SetNumber(30 + iLc, 47, cat.Psi2); // Gamma psi-2
                    }
                }
            }

            // The mode flag is 2 for user combinations and 0 for generated ones.
            sheetKombinace.SetNumber(8, 52, usrcombi ? 2 : 0); // combi mode

            // The two Slovak options are exported only for SK. Other countries get explicit zeros,
            // so flags from an earlier SK export do not remain.
            if (data.CountryCode == CountryCode.SK)
            {
                sheetKombinace.SetNumber(3, 52, data.CombinationsAndLoadCases.OneRoofBuilding_SK ? 1 : 0);
                sheetKombinace.SetNumber(4, 52, data.CombinationsAndLoadCases.Psi1AndPsi2_SK ? 1 : 0);
            }
            else
            {
                sheetKombinace.SetNumber(3, 52, 0);
                sheetKombinace.SetNumber(4, 52, 0);
            }


            // ЭТО КОД КОТОРЫЙ ВЫВОДИТЬ ВСЕ КОМБИНАЦИИ НАГРУЗОК НА ЛИСТЕ КОМБИНАЦИИ
            sheetKombinace.ClearContent(59, 18, 76, 47);
            // At most the first six combinations are laid out, each in its own band of five
            // positions starting at 18 (18, 23, 28, 33, 38, 43). Each load case in a band takes
            // three positions, starting at 59.
            int rowMove = 18;
            for (int i = 0; i < combinations.Count && i < 6; i++)
            {
                int columnMoving = 18 + 1 + 40;
                CombinationCritical combination = combinations[i];

                // Two running sums per combination: combiValu collects ordinary load cases and
                // combiACC collects the uRatioNew and sRatio cases.
                double combiValu = 0;
                double combiACC = 0;

                sheetKombinace.AddCombiType(columnMoving - 1, rowMove, combination);

                for (int j = 0; j < combination.LoadCase.Count && i < 6; j++)
                {
                    LoadCaseCalc lc = combination.LoadCase[j];
                    // Load cases with no value in the loads dictionary are skipped without moving
                    // the column, so the next present case fills the gap.
                    if (loads.ContainsKey(lc.TypeOfLoadCase))
                    {
                        // For uRatioNew and sRatio, the coefficient goes one step further down
                        // (rowMove + 2) and the product is added to combiACC instead of combiValu.
                        if (lc.TypeOfLoadCase == TypeOfLoadCase.uRatioNew || lc.TypeOfLoadCase == TypeOfLoadCase.sRatio)
                        {
                            sheetKombinace.SetValue(columnMoving, rowMove, lc.TypeOfLoadCase.ToString());
                            sheetKombinace.SetNumber(columnMoving, rowMove + 1, Math.Abs(loads[lc.TypeOfLoadCase] / 1000));
                            sheetKombinace.SetNumber(columnMoving + 1, rowMove + 2, Math.Abs(lc.Coeff));

                            // The sums use signed load times coefficient. Only the written cells
                            // show absolute values.
                            combiACC += loads[lc.TypeOfLoadCase] * lc.Coeff;
                            columnMoving += 3;
                        }
                        else
                        {
                            sheetKombinace.SetValue(columnMoving, rowMove, lc.TypeOfLoadCase.ToString());
                            sheetKombinace.SetNumber(columnMoving, rowMove + 1, Math.Abs(loads[lc.TypeOfLoadCase] / 1000));
                            sheetKombinace.SetNumber(columnMoving + 1, rowMove + 1, Math.Abs(lc.Coeff));

                            // Example: a load of 2000 with coefficient 1.35 writes 2 and 1.35 and
                            // adds 2700 to combiValu, which later appears as 2.7.
                            combiValu += loads[lc.TypeOfLoadCase] * lc.Coeff;
                            columnMoving += 3;
                        }

                    }

                }
                // Both totals go to position 77: the ordinary sum next to rowMove + 1 and the
                // uRatioNew/sRatio sum next to rowMove + 2.
                sheetKombinace.SetNumber(77, rowMove + 1, Math.Abs(combiValu / 1000));
                sheetKombinace.SetNumber(77, rowMove + 2, Math.Abs(combiACC / 1000));
                rowMove += 5;
            }
        }

        /// <summary>
        /// Returns the row offset for a combination inside its block. In user mode it is the
        /// position in the filtered list. Otherwise it is Id - 1, so Id 1 maps to offset 0, and a
        /// generated combination keeps its fixed row even when others are missing.
        /// </summary>
        private static int MoveAccId(int i, CombinationCritical combination, bool userCombi)
        {
            if (userCombi)
            {
                return i;
            }
            else
            {
                return combination.Id - 1;
            }
        }

        #region Fire

        /// <summary>
        /// Merges fire result rows. If an existing entry's Name equals this result's Profile and
        /// has the same load width and the given length (compared with IsEqual), the profile name
        /// is appended to that entry and nothing new is added. Otherwise a new entry is created
        /// from the result's Name.
        /// </summary>
        private void AddFireProfileResultsOut(List<FireProfileResultsOut> listRes, ProfileResult profileResults, double floorBeamLength)
        {       
            foreach(var p in listRes)
            {
                if(p.Name == profileResults.Profile && p.LoadWidth.IsEqual(profileResults.LoadWidth) && p.Length.IsEqual(floorBeamLength))
                {
                    p.Name += ", " + profileResults.Profile;
                    return;
                }
            }

            FireProfileResultsOut tmp = new FireProfileResultsOut()
            {
                Length = floorBeamLength,
                LoadWidth = profileResults.LoadWidth,
                Name = profileResults.Name,
                ProfileResult = profileResults,
            };

            listRes.Add(tmp);
        }

        #endregion

        /// <summary>
        /// Returns null when there are no girder results. Otherwise it returns the entry at
        /// SelectedResultIndex, so that index must be valid for ProfileResults.
        /// </summary>
        private GirderResults? GetProfileResults(GirdersResults? girders)
        {
            if (girders == null)
            {
                return null;
            }

            var i = girders.SelectedResultIndex;
            return girders.ProfileResults[i];
        }

        /// <summary>
        /// Same selection for floor beams, unwrapped to the inner ProfileResult. There is no null
        /// check, so beamsA must be non-null.
        /// </summary>
        private ProfileResult GetProfileResults(FloorBeamResults beamsA)
        {
            var beamsAHodim = beamsA;
            var i = beamsAHodim.SelectedResultIndex;
            return beamsAHodim.ProfileResults[i].ProfileResult;
        }

        /// <summary>
        /// Each result takes row 8 + i. For example, i = 0 writes to row 8, and outside the
        /// FireBeam module it is labelled "A1".
        /// </summary>
        private static void ExportProfileResults(MezzanineFloorsData data, ISpreadsheetWorksheet sheet, FireProfileResultsOut selectedResult, int i)
        {
            sheet.SetText(8 + i, 24, selectedResult.ProfileResult.Profile); // Select profile #

            // Only the FireBeam module exports the result's own name, load width and length. Other
            // modules label rows by position.
            if (data.SelectedModule == DataModel.MezzanineFloorModule.FireBeam)
            {
                sheet.SetText(8 + i, 21, selectedResult.ProfileResult.Name);
                sheet.SetNumber(8 + i, 22, selectedResult.LoadWidth);
                sheet.SetText(8 + i, 24, selectedResult.ProfileResult.Profile);
                sheet.SetNumber(8 + i, 23, selectedResult.Length);
            }
            else
            {
                sheet.SetText(8 + i, 21, "A" + (i + 1)); // Select profile #
            }


            sheet.SetNumber(8 + i, 25, selectedResult.ProfileResult.C1D); // MaximumBendingMoment
            sheet.SetNumber(8 + i, 26, selectedResult.ProfileResult.C2D); // MaximumBendingMomentAtFouterPoint
            sheet.SetNumber(8 + i, 27, selectedResult.ProfileResult.C3D); // MaximumShearForce
            sheet.SetNumber(8 + i, 28, selectedResult.ProfileResult.C4D); // VerificationHodonFactor
            sheet.SetNumber(8 + i, 29, selectedResult.ProfileResult.C6D); // LateralTorsionalBucklingFactor
            sheet.SetNumber(8 + i, 30, selectedResult.ProfileResult.C7D); // LateralTorsionalBucklingFactorConcrete
            // Deflection is multiplied by 1000 for the sheet, and column 32 holds the magnitude of
            // deflection over its limit. A value above 1 means the limit is exceeded.
            sheet.SetNumber(8 + i, 31, selectedResult.ProfileResult.DeflectionD * 1000); // Deflection
            sheet.SetNumber(8 + i, 32, Math.Abs(selectedResult.ProfileResult.DeflectionD / selectedResult.ProfileResult.LimitDeflectionD)); // DeflectionRatio
            // Fire columns are filled only when the result has fire-resistance values. The chosen
            // method decides which block of columns is used, so the other block keeps whatever it
            // held before.
            if (selectedResult.ProfileResult.FireResistance != null)
            {
                // The critical-temperature method exports the fire checks plus critical
                // temperature, member temperature and fire time divided by 60. Other methods use
                // columns 40 to 45.
                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    sheet.SetNumber(8 + i, 33, selectedResult.ProfileResult.FireResistance.ProfileResult.C1D);
                    sheet.SetNumber(8 + i, 34, selectedResult.ProfileResult.FireResistance.ProfileResult.C2D);
                    sheet.SetNumber(8 + i, 35, selectedResult.ProfileResult.FireResistance.ProfileResult.C6D);
                    sheet.SetNumber(8 + i, 36, selectedResult.ProfileResult.FireResistance.ProfileResult.C7D);
                    sheet.SetNumber(8 + i, 37, selectedResult.ProfileResult.FireResistance.θ_critDownLoad);
                    sheet.SetNumber(8 + i, 38, selectedResult.ProfileResult.FireResistance.θ_m);
                    sheet.SetNumber(8 + i, 39, selectedResult.ProfileResult.FireResistance.FR_timeDownLoad / 60);

                }
                else
                {
                    sheet.SetNumber(8 + i, 40, selectedResult.ProfileResult.FireResistance.ProfileResult.C1D); // MaximumBendingMoment
                    sheet.SetNumber(8 + i, 41, selectedResult.ProfileResult.FireResistance.ProfileResult.C2D); // MaximumBendingMomentAtFouterPoint
                    sheet.SetNumber(8 + i, 42, selectedResult.ProfileResult.FireResistance.ProfileResult.C4D); // VerificationHodonFactor
                    sheet.SetNumber(8 + i, 43, selectedResult.ProfileResult.FireResistance.ProfileResult.C4D); // VerificationHodonFactor
                    sheet.SetNumber(8 + i, 44, selectedResult.ProfileResult.FireResistance.ProfileResult.C6D); // LateralTorsionalBucklingFactor
                    sheet.SetNumber(8 + i, 45, selectedResult.ProfileResult.FireResistance.ProfileResult.C7D); // LateralTorsionalBucklingFactorConcrete
                }
            }
        }

        /// <summary>
        /// Without girder results nothing is written, and the clears below are also skipped.
        /// </summary>
        private static void ExportProfileResultsGirder(MezzanineFloorsData data, ISpreadsheetWorksheet sheet, ISpreadsheetWorksheet sheetPruvlak, 
            ISpreadsheetWorksheet sheetPruvlakFR, GirderResults? girderResults)
        {
            if (girderResults == null)
            {
                return;
            }

            sheetPruvlak.ClearContent(30, 15, 30, 26);
            sheetPruvlak.ClearContent(5, 3, 24, 7);
            sheetPruvlakFR.ClearContent(5, 18, 24, 19);

            // The summary cells on the main sheet come from the girder's Extreme result, not from
            // the selected index.
            ProfileResult pr = girderResults.Extreme;

            sheet.SetText(19, 11, pr.Profile); // Selected girder profile

            // ULTIMATE LIMIT
            sheet.SetNumber(31, 18, pr.C1D); // MaximumBendingMoment
            sheet.SetNumber(31, 19, pr.C2D); // MaximumBendingMomentAtFouterPoint
            sheet.SetNumber(31, 20, pr.C3D); // MaximumShearForce
            sheet.SetNumber(31, 21, pr.C4D); // VerificationHodonFactor
            sheet.SetNumber(31, 22, pr.DeflectionD * 1000); // mm
            sheet.SetNumber(31, 23, Math.Abs(pr.DeflectionD / pr.LimitDeflectionD)); // [-]

            // FIRE RESISTANCE
            if (pr.FireResistance != null)
            {
                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    sheet.SetNumber(38, 18, pr.FireResistance.ProfileResult.C1D);
                    sheet.SetNumber(38, 19, pr.FireResistance.ProfileResult.C2D);
                    sheet.SetNumber(38, 20, pr.FireResistance.ProfileResult.C4D);
                    sheet.SetNumber(38, 21, pr.FireResistance.θ_critDownLoad);
                    sheet.SetNumber(38, 22, pr.FireResistance.θ_m);
                    sheet.SetNumber(38, 23, pr.FireResistance.FR_timeDownLoad / 60);
                }
                else
                {
                    sheet.SetNumber(38, 24, pr.FireResistance.ProfileResult.C1D);
                    sheet.SetNumber(38, 25, pr.FireResistance.ProfileResult.C2D);
                    sheet.SetNumber(38, 26, pr.FireResistance.ProfileResult.C4D);
                    sheet.SetNumber(38, 27, pr.FireResistance.ProfileResult.C4D);
                }
            }


            // Builds the absolute positions of the A beams by summing DistanceToPrevious, then
            // adds the girder end. Example: distances 1.0 and 1.5 with girder length 4.0 give 1.0,
            // 2.5, 4.0. The list always holds at least the girder length, so x[0] below exists.
            List<double> x = new List<double>();

            for (int i = 0; i < data.BeamsA.Count; i++)
            {
                if (i == 0)
                {
                    x.Add(data.BeamsA[i].DistanceToPrevious);
                }
                else
                {
                    x.Add(x[i - 1] + data.BeamsA[i].DistanceToPrevious);
                }
            }
            x.Add(data.GirderLength);

            var xb = new List<double>();
            // For a composed beam with a set of beams, the B beam positions are computed the same
            // way. A position is merged in only if no existing position lies within 1e-8 of it, so
            // B positions 2.5 and 3.0 turn the example into 1.0, 2.5, 3.0, 4.0.
            if (data.FloorStructureType == FloorStructureTypeEnum.ComposedBeamSetOfBeams)
            {
                for (int i = 0; i < data.BeamsB.Count; i++)
                {
                    if(i == 0)
                    {
                        xb.Add(data.BeamsB[i].DistanceToPrevious);
                    }
                    else
                    {
                        xb.Add(xb[i - 1] + data.BeamsB[i].DistanceToPrevious);
                    }
                }

                for(int i = 0; i < xb.Count; i++)
                {
                    if (!ContainsDouble(x, xb[i], 1e-8))
                    {
                        x.Add(xb[i]);
                    }
                }
            }

            // Sorting is needed because merged B positions were appended at the end, and the
            // interval search below assumes ascending order.
            x.Sort();
           
            for (int i = 0; i < x.Count; i++)
            {
                // Positions are written multiplied by 1000, one per column starting at 15.
                sheetPruvlak.SetNumber(30, 15 + i, x[i] * 1000);
            }

            for (int i = 0; i < girderResults.Fem.Forces.Count; i++)
            {
                SectionForces f = girderResults.Fem.Forces[i];
                // Each section gets the length of the interval that contains its SectionId. A
                // section before the first position gets the first position itself. Example:
                // SectionId 2.7 with positions 2.5 and 3.0 gives 0.5, written as 500. A section at
                // or beyond the last position gets no length in this loop.
                if (f.SectionId < x[0])
                {
                    sheetPruvlak.SetNumber(5 + i, 7, x[0] * 1000);
                }
                else
                {
                    for (int j = 0; j < x.Count - 1; j++)
                    {
                        if (f.SectionId >= x[j] && f.SectionId < x[j + 1])
                        {
                            sheetPruvlak.SetNumber(5 + i, 7, (x[j + 1] - x[j]) * 1000);
                            break;
                        }
                    }
                }

                sheetPruvlak.SetNumber(5 + i, 3, f.SectionId);
                // Every row gets the same normal force from the input data, while shear and moment
                // come from each section.
                sheetPruvlak.SetNumber(5 + i, 4, data.NormalForce / 1000); // Normal force
                sheetPruvlak.SetNumber(5 + i, 5, f.V / 1000); // kN
                sheetPruvlak.SetNumber(5 + i, 6, f.M / 1000); // kNm
            }

            // After the loop, the last section's length cell is set to 0, overriding whatever the
            // loop wrote there.
            sheetPruvlak.SetNumber(5 + girderResults.Fem.Forces.Count - 1, 7, 0);

            sheetPruvlak.SetNumber(34, 17, pr.DeflectionD * 1000); // Defl in mm

            // The fire-resistance table on the FR sheet lists only shear and moment per section,
            // and only when a fire-resistance FEM result exists.
            if (girderResults.FemFireResistance != null)
            {
                for (int i = 0; i < girderResults.FemFireResistance.Forces.Count; i++)
                {
                    SectionForces f = girderResults.FemFireResistance.Forces[i];
                    sheetPruvlakFR.SetNumber(5 + i, 18, f.V / 1000); // kN
                    sheetPruvlakFR.SetNumber(5 + i, 19, f.M / 1000); // kNm
                }
            }
        }

        /// <summary>
        /// Linear scan using IsEqual with the given tolerance. It returns true on the first match
        /// and false for an empty list.
        /// </summary>
        private static bool ContainsDouble(List<double> vs, double v1, double tol)
        {
            foreach(var v in vs)
            {
                if (v.IsEqual(v1, tol))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A get-only property, so it can only be assigned in a constructor or initializer.
        /// </summary>
        public ICommand EditForcesCommand { get; }

        private void DrawSceneFloorBeam()
        {
            // The whole view rebuilds three fresh scenes: beam, cross-section and load selection.
            // Each scene is drawn completely before it is assigned, so observers of the scene
            // properties only get finished scenes.
            if (FloorBeamView == FloorBeamViewEnum.Whole)
            {
                var sceneFloor = new Scene2D(null);
                var sceneSection = new Scene2D(null);
                var sceneLoad = new Scene2D(null);
                DrawWholeFloorBeam(20, 30, sceneFloor);
                DrawCrossSection(20, 30, sceneSection);
                DrawLoadSelection(20, 30, sceneLoad);
                LowerScene = sceneFloor;
                UpperScene1 = sceneSection;
                UpperScene2 = sceneLoad;

            }
            else
            {
                // The detail view replaces only DetailScene. The lower and upper scenes keep their
                // earlier content.
                var sceneDetail = new Scene2D(null);
                DrawConnectionDetail(20, 30, sceneDetail);
                DetailScene = sceneDetail;
            }
        }
    }
}
