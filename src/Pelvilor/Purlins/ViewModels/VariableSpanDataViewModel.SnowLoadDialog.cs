/*
 * Opens the snow load dialog for a variable-span purlin module and writes the snow values it
 * returns back into this view model's drift fields. Before the dialog opens, the code fills in a
 * cached ground snow load if it is unset. It also finds the governing special load combination and
 * passes that combination's load and factor to the dialog. The returned result is stored on
 * ViewModelData, then copied into the main and accidental drift values and their check flags,
 * depending on the loading type and the calculation mode. A few small helpers follow: prefix
 * filters, a nested row type for span results, and a copy of overlap values into the per-span view
 * models.
 */
namespace Pelvilor.Purlins.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Pelvilor.Common;
    using Pelvilor.Common.Helpers;
    using DataModel;
    using DataModel.Profiles;
    using DataModel.Purlins;
    using DataModel.Snow;
    using MyToolkit.Mvvm;
    using CalcController.Combinations;
    using MyToolkit.Model;
    using MyToolkit.Multilingual;
    using Resources;

    public sealed partial class VariableSpanDataViewModel : ModuleViewModel<VariableSpanData>
    {
        #region Bindings

        /// <summary>
        /// Two parameters control the method. type selects the dialog page: SnowLoadBasic opens
        /// page 0 and any other value opens page 2. parameter selects the target fields: Full
        /// writes the Drifts_S21, Acc11 and Acc21 variants, and any other mode writes the
        /// HalfQ/S22, Acc12 and Acc22 variants.
        /// </summary>
        private void ShowSnowLoadDialog(ActionType type, CalculationMode parameter)
        {
            var dialog = this.ServiceLocator.GetInstance<IDialogService>();


            // A negative groundSnowLoad means it has not been computed yet. It is derived from the
            // inputs once and then kept for later openings of the dialog.
            if (this.groundSnowLoad < 0)
            {
                this.groundSnowLoad = GetMaxSnowFromInputs();
            }

            var combiProvider = CombiProvider.GetRoofCombiProvider(this.CountryCode);

            // The settings request the LoadingDownUp situation with a Psi0 of 1.0, and these drive
            // which special combinations the country's roof provider returns.
            float psiUp = 1.0f;
            CombiProvider.CombiSettings s1 = new CombiProvider.CombiSettings()
            {
                LoadSituation = DataModel.Purlins.LoadSituationType.LoadingDownUp,
                Psi0 = psiUp
            };

            var qSnow = GetSnowLoadValues();
            // res[0] is read without a count check, so the provider must return at least one
            // combination here.
            var res = combiProvider.GetSpecialUdpCombinations(s1);

            // Picks the combination with the largest evaluated load among the first three, and
            // keeps that combination's element 5 as the factor for the dialog. For example,
            // evaluations of 1.2, 1.5 and 1.4 select the second combination. The comparison is
            // strict, so a tie keeps the earlier combination.
            var comb = res[0];
            double maxLoad = CombiProvider.Evaluate(qSnow, comb);
            float sw_unfavouriaur = comb[5];

            if (res.Count > 1)
            {
                comb = res[1];

                if (maxLoad < CombiProvider.Evaluate(qSnow, comb))
                {
                    maxLoad = CombiProvider.Evaluate(qSnow, comb);
                    sw_unfavouriaur = comb[5];
                }

                if (res.Count > 2)
                {
                    comb = res[2];
                    if (maxLoad < CombiProvider.Evaluate(qSnow, comb))
                    {
                        maxLoad = CombiProvider.Evaluate(qSnow, comb);
                        sw_unfavouriaur = comb[5];
                    }
                }
            }

            // Besides the page index, the dialog receives the span, roof and material data, the
            // governing load and its factor.
            var snowLoad = dialog.ShowSnowModuleDialog(ViewState.Purlin,
                type == ActionType.SnowLoadBasic ? 0 : 2,
                CountryCode, groundSnowLoad, this.ViewModelData.Span, this.ViewModelData.Roof, this.ViewModelData.PurlinsMaterial,
                maxLoad, sw_unfavouriaur, false);

            // A null result leaves every field unchanged, and none of the change notifications at
            // the end are raised.
            if (snowLoad != null)
            {
                IsSnowLoadAcc1 = snowLoad.IsSnowLoadAcc1;
                IsSnowLoadAcc2 = snowLoad.IsSnowLoadAcc2;

                this.ViewModelData.SnowLoad = snowLoad;

                // Purlin loading returns one result per purlin. Span.SelectedIndex is 1-based
                // against that list, so selection 1 reads entry 0, and a selection of 0 or less
                // skips the whole block.
                if (snowLoad.SnowTypeLoading == SnowTypeLoading.Purlin)
                {
                    if (this.ViewModelData.Span.SelectedIndex > 0)
                    {
                        // An index past the list is clamped to the last entry. With 4 results,
                        // selection 3 reads entry 2, while selections 4 and 6 both read entry 3.
                        if (this.ViewModelData.Span.SelectedIndex < snowLoad.SnowLoadResults.PurlinsSnowResult.Count)
                        {
                            var sel = snowLoad.SnowLoadResults.PurlinsSnowResult[this.ViewModelData.Span.SelectedIndex - 1];

                            Drifts_s1 = sel.si_1;
                            DriftsHalfQ = sel.Distance;


                            // A per-purlin result is a single s1 value with a distance, so both
                            // drift shape toggles are cleared regardless of the mode.
                            IsDriftsChecked = false;
                            IsDriftsHalfQChecked = false;


                            RaisePropertyChanged(nameof(SnowLoad));
                        }
                        else
                        {
                            var sel = snowLoad.SnowLoadResults.PurlinsSnowResult[snowLoad.SnowLoadResults.PurlinsSnowResult.Count - 1];

                            Drifts_s1 = sel.si_1;
                            DriftsHalfQ = sel.Distance;

                            IsDriftsChecked = false;
                            IsDriftsHalfQChecked = false;



                            RaisePropertyChanged(nameof(SnowLoad));
                        }

                        // The accidental lists get the same clamping. The value always goes to
                        // DriftsAcc11, and the mode decides only which check flag is cleared.
                        if (snowLoad.SnowLoadResultsAcc_1 != null)
                        {
                            if (this.ViewModelData.Span.SelectedIndex < snowLoad.SnowLoadResultsAcc_1.PurlinsSnowResult.Count)
                            {
                                var sel = snowLoad.SnowLoadResultsAcc_1.PurlinsSnowResult[this.ViewModelData.Span.SelectedIndex - 1];

                                DriftsAcc11 = sel.si_1;
                                if (parameter == CalculationMode.Full)
                                    IsDriftsAcc11Checked = false;
                                else
                                    IsDriftsAcc12Checked = false;
                            }
                            else
                            {
                                var sel = snowLoad.SnowLoadResultsAcc_1.PurlinsSnowResult[snowLoad.SnowLoadResultsAcc_1.PurlinsSnowResult.Count - 1];
                                DriftsAcc11 = sel.si_1;

                                {
                                    if (parameter == CalculationMode.Full)
                                        IsDriftsAcc11Checked = false;
                                    else
                                        IsDriftsAcc12Checked = false;
                                }

                            }


                        }

                        // The second accidental case mirrors the first, writing DriftsAcc21 and
                        // clearing the Acc21 or Acc22 flag.
                        if (snowLoad.SnowLoadResultsAcc_2 != null)
                        {
                            if (this.ViewModelData.Span.SelectedIndex < snowLoad.SnowLoadResultsAcc_2.PurlinsSnowResult.Count)
                            {
                                var sel = snowLoad.SnowLoadResultsAcc_2.PurlinsSnowResult[this.ViewModelData.Span.SelectedIndex - 1];

                                DriftsAcc21 = sel.si_1;

                                if (parameter == CalculationMode.Full)
                                    IsDriftsAcc21Checked = false;
                                else
                                    IsDriftsAcc22Checked = false;
                            }
                            else
                            {
                                var sel = snowLoad.SnowLoadResultsAcc_2.PurlinsSnowResult[snowLoad.SnowLoadResultsAcc_2.PurlinsSnowResult.Count - 1];
                                DriftsAcc21 = sel.si_1;

                                {

                                    if (parameter == CalculationMode.Full)
                                        IsDriftsAcc21Checked = false;
                                    else
                                        IsDriftsAcc22Checked = false;
                                }

                            }
                        }


                    }
                }
                else
                {

                    // The total bay length caps the drift lengths in the non-uniform branch below.
                    double maxPos = GetTotalBayLength();

                    // Drifts loading is treated as a uniform value: only s1 is copied, and the
                    // mode's drift toggle is switched off if it was on.
                    if (snowLoad.SnowTypeLoading == SnowTypeLoading.Drifts)
                    {
                        if (parameter == CalculationMode.Full)
                        {
                            Drifts_s1 = snowLoad.SnowLoadResults.Drifts_s1;
                            if (IsDriftsChecked)
                            {
                                IsDriftsChecked = false;
                            }

                        }
                        else
                        {
                            Drifts_s1 = snowLoad.SnowLoadResults.Drifts_s1;
                            if (IsDriftsHalfQChecked)
                            {
                                IsDriftsHalfQChecked = false;
                            }

                        }

                        // Here the IsSnowLoadAcc1 flag guards the read, not a null check, so
                        // SnowLoadResultsAcc_1 must be present whenever the flag is set.
                        if (snowLoad.IsSnowLoadAcc1)
                        {
                            DriftsAcc11 = snowLoad.SnowLoadResultsAcc_1.Drifts_s1;
                            if (parameter == CalculationMode.Full)
                            {
                                IsDriftsAcc11Checked = false;
                            }

                            else
                            {
                                IsDriftsAcc12Checked = false;
                            }
                        }

                        if (snowLoad.IsSnowLoadAcc2)
                        {
                            DriftsAcc21 = snowLoad.SnowLoadResultsAcc_2.Drifts_s1;
                            if (parameter == CalculationMode.Full)
                            {
                                IsDriftsAcc21Checked = false;
                            }

                            else
                            {
                                IsDriftsAcc22Checked = false;
                            }
                        }
                    }
                    else
                    {
                        // For the remaining loading type, the drift has a value s2 at position 0
                        // and a length Lc, with s1 as the end value, and the mode's toggle is
                        // switched on.
                        Drifts_s1 = snowLoad.SnowLoadResults.Drifts_s1;

                        if (parameter == CalculationMode.Full)
                        {
                            IsDriftsChecked = true;
                            Drifts_S21.Value = snowLoad.SnowLoadResults.Drifts_s2;
                            Drifts_S21.Length = snowLoad.SnowLoadResults.Drifts_Lc;

                            // A drift longer than the bay is cut at the bay end. s1 is recomputed
                            // by interpolating between s2 at position 0 and s1 at Lc, evaluated at
                            // maxPos. For example, with Lc 6 and a bay of 4, the length becomes 4
                            // and s1 is taken at position 4.
                            if (maxPos < Drifts_S21.Length)
                            {
                                Drifts_s1 = MathHelper.Interpolate(0, Drifts_S21.Value, Drifts_S21.Length, snowLoad.SnowLoadResults.Drifts_s1, maxPos);
                                Drifts_S21.Length = maxPos;
                            }

                        }
                        else
                        {
                            IsDriftsHalfQChecked = true;
                            Drifts_S22.Value = snowLoad.SnowLoadResults.Drifts_s2;
                            Drifts_S22.Length = snowLoad.SnowLoadResults.Drifts_Lc;

                            if (maxPos < Drifts_S22.Length)
                            {
                                Drifts_s1 = MathHelper.Interpolate(0, Drifts_S22.Value, Drifts_S22.Length, snowLoad.SnowLoadResults.Drifts_s1, maxPos);
                                Drifts_S22.Length = maxPos;
                            }
                        }

                        //Acc
                        if (snowLoad.IsSnowLoadAcc1)
                        {
                            DriftsAcc11 = snowLoad.SnowLoadResultsAcc_1.Drifts_s1;
                            if (parameter == CalculationMode.Full)
                            {
                                DriftsAcc11Short.Value = snowLoad.SnowLoadResultsAcc_1.Drifts_s2;
                                DriftsAcc11Short.Length = snowLoad.SnowLoadResultsAcc_1.Drifts_Lc;

                                if (maxPos < DriftsAcc11Short.Length)
                                {
                                    DriftsAcc11 = MathHelper.Interpolate(0, DriftsAcc11Short.Value, DriftsAcc11Short.Length, snowLoad.SnowLoadResultsAcc_1.Drifts_s1, maxPos);
                                    DriftsAcc11Short.Length = maxPos;
                                }


                                IsDriftsAcc11Checked = true;
                            }
                            else
                            {
                                DriftsAcc12Short.Value = snowLoad.SnowLoadResultsAcc_1.Drifts_s2;
                                DriftsAcc12Short.Length = snowLoad.SnowLoadResultsAcc_1.Drifts_Lc;

                                if (maxPos < DriftsAcc12Short.Length)
                                {
                                    // In the non-Full mode the interpolated scalar still goes to
                                    // DriftsAcc11, and only the short-drift object and its flag
                                    // use the Acc12 variant.
                                    DriftsAcc11 = MathHelper.Interpolate(0, DriftsAcc12Short.Value, DriftsAcc12Short.Length, snowLoad.SnowLoadResultsAcc_1.Drifts_s1, maxPos);
                                    DriftsAcc12Short.Length = maxPos;
                                }


                                IsDriftsAcc12Checked = true;
                            }
                        }

                        if (snowLoad.IsSnowLoadAcc2)
                        {
                            DriftsAcc21 = snowLoad.SnowLoadResultsAcc_2.Drifts_s1;
                            if (parameter == CalculationMode.Full)
                            {

                                DriftsAcc21Short.Value = snowLoad.SnowLoadResultsAcc_2.Drifts_s2;
                                DriftsAcc21Short.Length = snowLoad.SnowLoadResultsAcc_2.Drifts_Lc;

                                if (maxPos < DriftsAcc21Short.Length)
                                {
                                    DriftsAcc21 = MathHelper.Interpolate(0, DriftsAcc21Short.Value, DriftsAcc21Short.Length, snowLoad.SnowLoadResultsAcc_2.Drifts_s1, maxPos);
                                    DriftsAcc21Short.Length = maxPos;
                                }

                                IsDriftsAcc21Checked = true;
                            }
                            else
                            {

                                DriftsAcc22Short.Value = snowLoad.SnowLoadResultsAcc_2.Drifts_s2;
                                DriftsAcc22Short.Length = snowLoad.SnowLoadResultsAcc_2.Drifts_Lc;

                                if (maxPos < DriftsAcc22Short.Length)
                                {
                                    // As with the first accidental case, the scalar value stays in
                                    // DriftsAcc21 in both modes.
                                    DriftsAcc21 = MathHelper.Interpolate(0, DriftsAcc22Short.Value, DriftsAcc22Short.Length, snowLoad.SnowLoadResultsAcc_2.Drifts_s1, maxPos);
                                    DriftsAcc22Short.Length = maxPos;
                                }

                                IsDriftsAcc22Checked = true;
                            }
                        }
                    }
                }

                // Raised once after all branches, so bindings refresh the accidental values and
                // the short-drift objects whose members were assigned directly.
                RaisePropertyChanged(nameof(DriftsAcc11));
                RaisePropertyChanged(nameof(DriftsAcc21));
                RaisePropertyChanged(nameof(DriftsAcc12Short));
                RaisePropertyChanged(nameof(DriftsAcc22Short));
                RaisePropertyChanged(nameof(DriftsAcc11Short));
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Filter predicate that keeps profiles whose Name begins with TrapezoidCode.
        /// string.StartsWith(string) compares using the current culture.
        /// </summary>
        private bool MatchesProfilePrefix(ProfileChars m)
        {
            return m.Name.StartsWith(this.TrapezoidCode);
        }

        /// <summary>
        /// Same prefix test applied to plain strings, using the filterPrefix field.
        /// </summary>
        private bool StartsWithFilterPrefix(string m)
        {
            return m.StartsWith(filterPrefix);
        }

        public partial class SpanResultsViewModel
        {
            /// <summary>
            /// Both ratio brushes start as black until other code assigns colours.
            /// </summary>
            public SpanResultsViewModel()
            {

                RatioSlsForeground = RatioUlsForeground = Brushes.Black;
            }

            #region Properties

            public double Deflection { get; set; }

            public string ReportError { get; set; }

            public double RatioSls { get; set; }

            public Brush RatioSlsForeground { get; set; }

            public double RatioUls { get; set; }

            public Brush RatioUlsForeground { get; set; }



            public object TooltipSls { get; set; }

            public object TooltipUls { get; set; }



            /// <summary>
            /// Only code in the same assembly can set this flag, while bindings can still read it.
            /// </summary>
            public bool IsLoadDown { get; internal set; }


            #endregion
        }




        /// <summary>
        /// Copies the overlap values from each model span into the view model keyed by span.Index,
        /// not by loop position. The order of spans therefore does not matter, but spanViewModels
        /// must hold an entry for every index that occurs.
        /// </summary>
        private void UpdateOverlaps(IList<VariableSpan> spans)
        {
            for (int i = 0; i < spans.Count; i++)
            {
                var span = spans[i];
                var viewModel = this.spanViewModels[span.Index];

                viewModel.OverlapBeg = span.OverlapBeg;
                viewModel.OverlapEnd = span.OverlapEnd;
            }
        }
        #endregion

    }
}
