/*
 * Handles the snow-load part of the eaves purlin view model: it builds two editable load scenes,
 * runs the snow module dialog and copies its results back into the selected load, step and
 * accidental values. UpdateSnowLoadAcc1 and UpdateSnowLoadAcc2 each wrap one value of
 * SelectedZetLoad in a single uniform line load over SelectedPS. They pass the scene builder
 * callbacks from the setters region, so edits made in a scene write back into SelectedZetLoad and
 * SelectedPS. ShowSnowLoadDialog branches on the loading type the dialog returns, sets SelectedSI,
 * the accidental values, the steps and the lock flags, and then rebuilds the load cases. Smaller
 * helpers report progress, raise validation changes and gate editing by country.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Instances;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.ViewModels;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Syncfusion.XlsIO;

namespace Pelvilor.Purlins.ViewModels {
	public partial class EavesViewModel : ModuleViewModel<EavesData>, INotifyDataErrorInfo, ITabEventHandler {

        /// <summary>
        /// Builds SnowScene from one line load whose begin and end both equal SnowValue, so the
        /// load is uniform over a length of SelectedPS. The value handle calls ApplyAcc1Offset, the
        /// length handle calls ApplyDistance1Offset and the zone length calls ApplyDistance2Offset.
        /// Without a selected load, nothing is rebuilt and the tooltip is not raised.
        /// </summary>
        private void UpdateSnowLoadAcc1() {
			#region initialize

			if (this.SelectedZetLoad == null) {
				return;
			}

			var dialogData = new List<PurlinSceneBuilder.LineLoadData>();

            #region build state description data

            var column = new PurlinSceneBuilder.LineLoadData();
            column.ValueBeg = this.SelectedZetLoad.SnowValue;
            column.ValueEnd = this.SelectedZetLoad.SnowValue;
            column.Handler = this.ApplyAcc1Offset;
            column.Length = this.SelectedPS;
            column.HandlerLength = this.ApplyDistance1Offset;
            dialogData.Add(column);

			#endregion

            this.SnowScene = PurlinSceneBuilder.CreateZoneScene(ViewState.EavesPurlins, TalvedexSystem.Eaves, this.SelectedPS, this.SelectedPS, this.ApplyDistance2Offset, dialogData, false, true, true, 1d);

            this.RaisePropertiesChanged(nameof(SnowButtonToolTip));

            #endregion
        }
		/// <summary>
		/// Builds BasicSnowScene the same way from BasicSnowValue, with ApplyAcc1Drift,
		/// ApplyAcc1Distance and ApplyAcc2Distance as callbacks. The three flags passed to the
		/// builder differ from those in UpdateSnowLoadAcc1.
		/// </summary>
		private void UpdateSnowLoadAcc2() {
			#region initialize

			if (this.SelectedZetLoad == null) {
				return;
			}

			var dialogData = new List<PurlinSceneBuilder.LineLoadData>();

            #region build state description data

            var column = new PurlinSceneBuilder.LineLoadData();
            column.ValueBeg = this.SelectedZetLoad.BasicSnowValue;
            column.ValueEnd = this.SelectedZetLoad.BasicSnowValue;
            column.Handler = this.ApplyAcc1Drift;
            column.Length = this.SelectedPS;
            column.HandlerLength = this.ApplyAcc1Distance;
            dialogData.Add(column);

			#endregion

			this.BasicSnowScene = PurlinSceneBuilder.CreateZoneScene(ViewState.EavesPurlins, TalvedexSystem.Eaves, this.SelectedPS, this.SelectedPS, this.ApplyAcc2Distance, dialogData, true, false, true, 1d);

			this.RaisePropertiesChanged(nameof(BasicSnowButtonToolTip));

            #endregion
        }

		private void ShowSnowLoadDialog(ActionType actionType) {
			#region initialize

			var dialogService = this.ServiceLocator.GetInstance<IDialogService>();

			// A negative cache means no value has been captured yet, so SnowBase is read only on
			// the first dialog call and every later call reuses that cached value.
			if (this.cachedSnowBase < 0) {
				this.cachedSnowBase = this.SnowBase;
			}

            // SnowLoadBasic opens the dialog in stepped mode, and any other action opens it in
            // eaves mode. A null result skips the whole update below.
            var snowData =
				dialogService.ShowSnowModuleDialog(ViewState.EavesPurlins,
					(int)(actionType == ActionType.SnowLoadBasic ? SnowTypeLoading.Stepped : SnowTypeLoading.Eaves),
					this.CountryCode,
					this.cachedSnowBase,
					this.SnowLoad,
					this.IsSnowLoadAcc1,
					this.IsSnowLoadAcc2,
					0,
					0,
					false);
			
            #endregion
            if (snowData != null) {
				this.IsSnowLoadAcc1 = this.IsSnowLoadAcc1 = snowData.IsSnowLoadAcc1;
				this.IsSnowLoadAcc2 = snowData.IsSnowLoadAcc2;

				this.SnowLoad = snowData;

				// Eaves results are used only when SelectedIndex is above 0. Index n maps to entry
				// n-1 while n is below Count, and otherwise to the last entry. For example, with
				// Count 3, index 2 reads entry 1 and index 5 reads entry 2.
				if (snowData.SnowTypeLoading == SnowTypeLoading.Eaves) {
					if (this.SnowLoad.SelectedIndex > 0) {
						if (this.SnowLoad.SelectedIndex < snowData.SnowLoadResults.PurlinsSnowResult.Count) {
							PurlinSnowResult purlinSnowResult = snowData.SnowLoadResults.PurlinsSnowResult[this.SnowLoad.SelectedIndex - 1];
							this.SelectedZetLoad.SelectedSI = purlinSnowResult.si_1;
							// The eaves-to-ridge distance is set to twice the chosen result's
							// Distance and is unlocked.
							this.DistanceEavesToRidgeAxis = purlinSnowResult.Distance * 2.0;
							this.DistanceEavesToRidgeAxisLock = false;
							this.RaisePropertyChanged(nameof(this.DistanceEavesToRidgeAxis));
						}
						else {
							PurlinSnowResult purlinSnowResult = snowData.SnowLoadResults.PurlinsSnowResult[snowData.SnowLoadResults.PurlinsSnowResult.Count - 1];
							this.SelectedZetLoad.SelectedSI = purlinSnowResult.si_1;
							this.DistanceEavesToRidgeAxis = purlinSnowResult.Distance * 2.0;
							this.DistanceEavesToRidgeAxisLock = false;
							this.RaisePropertyChanged(nameof(this.DistanceEavesToRidgeAxis));
						}

						#region purlins 1
						// The accidental result sets are optional and are read only when present,
						// using the same index mapping as the main results.
						if (snowData.SnowLoadResultsAcc_1 != null) {
							if (this.SnowLoad.SelectedIndex < snowData.SnowLoadResultsAcc_1.PurlinsSnowResult.Count) {
								PurlinSnowResult purlinSnowResultAcc = snowData.SnowLoadResultsAcc_1.PurlinsSnowResult[this.SnowLoad.SelectedIndex - 1];
								this.SelectedAccSI_1 = purlinSnowResultAcc.si_1;
								this.SelctedSI1Lock = false;
							}
							else {
								PurlinSnowResult purlinSnowResultAcc = snowData.SnowLoadResultsAcc_1.PurlinsSnowResult[snowData.SnowLoadResultsAcc_1.PurlinsSnowResult.Count - 1];
								this.SelectedAccSI_1 = purlinSnowResultAcc.si_1;
								this.SelctedSI1Lock = false;
							}
						}
						#endregion purlins 1
						#region purlins 2
						if (snowData.SnowLoadResultsAcc_2 != null) {
							if (this.SnowLoad.SelectedIndex < snowData.SnowLoadResultsAcc_2.PurlinsSnowResult.Count) {
								PurlinSnowResult purlinSnowResultAcc = snowData.SnowLoadResultsAcc_2.PurlinsSnowResult[this.SnowLoad.SelectedIndex - 1];
								this.SelectedAccSI_2 = purlinSnowResultAcc.si_1;
								this.SelctedSI2Lock = false;
							}
							else {
								PurlinSnowResult purlinSnowResultAcc = snowData.SnowLoadResultsAcc_2.PurlinsSnowResult[snowData.SnowLoadResultsAcc_2.PurlinsSnowResult.Count - 1];
								this.SelectedAccSI_2 = purlinSnowResultAcc.si_1;
								this.SelctedSI2Lock = false;
							}
						}
						#endregion purlins 2
					}
				}
				else if (snowData.SnowTypeLoading == SnowTypeLoading.Stepped) {
					this.SelectedZetLoad.SelectedSI = snowData.SnowLoadResults.Drifts_s1;
					if (this.DistanceEavesToRidgeAxisLock) {
						this.DistanceEavesToRidgeAxisLock = false;
					}

					if (snowData.IsSnowLoadAcc1) {
						// Here the accidental result sets are read on the IsSnowLoadAcc flags
						// alone, with no null check.
						this.SelectedAccSI_1 = snowData.SnowLoadResultsAcc_1.Drifts_s1;
						this.SelctedSI1Lock = false;
					}

					if (snowData.IsSnowLoadAcc2) {
						this.SelectedAccSI_2 = snowData.SnowLoadResultsAcc_2.Drifts_s1;
						this.SelctedSI2Lock = false;
					}
				}
				else {
					// Any other type fills the drift step from s1, s2 and Lc, then fits it to the
					// span SelectedPS.
					this.SelectedZetLoad.SelectedSI = snowData.SnowLoadResults.Drifts_s1;
					this.SelectedStep.Value = snowData.SnowLoadResults.Drifts_s2;
					this.SelectedStep.Length = snowData.SnowLoadResults.Drifts_Lc;
					// The interpolation must run before Length is clipped, because it still needs
					// the original Lc and s1. For example, with Lc 5 and SelectedPS 3, SelectedSI
					// is recomputed at 3 and Length becomes 3.
					if (this.SelectedStep.Length > this.SelectedPS) {
						this.SelectedZetLoad.SelectedSI = MathHelper.Interpolate(0.0,
							this.SelectedStep.Value,
							this.SelectedStep.Length,
							this.SelectedZetLoad.SelectedSI,
							this.SelectedPS);
						this.SelectedStep.Length = this.SelectedPS;
					}

					// In this branch the distance and both accidental values are locked, unlike
					// the unlocking done by the other two branches.
					this.DistanceEavesToRidgeAxisLock = true;
					if (snowData.IsSnowLoadAcc1) {
						// Accidental drifts are fitted to the span the same way, but the
						// interpolation reads s1, s2 and Lc straight from the results.
						if (snowData.SnowLoadResultsAcc_1.Drifts_Lc > this.SelectedPS) {
							this.SelectedAccSI_1 = MathHelper.Interpolate(0.0,
								snowData.SnowLoadResultsAcc_1.Drifts_s2,
								snowData.SnowLoadResultsAcc_1.Drifts_Lc,
								snowData.SnowLoadResultsAcc_1.Drifts_s1,
								this.SelectedPS);
							this.SelectedStepAcc1.Length = this.SelectedPS;
							this.SelectedStepAcc1.Value = snowData.SnowLoadResultsAcc_1.Drifts_s2;
						}
						else {
							this.SelectedAccSI_1 = snowData.SnowLoadResultsAcc_1.Drifts_s1;
							this.SelectedStepAcc1.Value = snowData.SnowLoadResultsAcc_1.Drifts_s2;
							this.SelectedStepAcc1.Length = snowData.SnowLoadResultsAcc_1.Drifts_Lc;
						}

						this.SelctedSI1Lock = true;
					}

					if (snowData.IsSnowLoadAcc2) {
						if (snowData.SnowLoadResultsAcc_2.Drifts_Lc > this.SelectedPS) {
							this.SelectedAccSI_2 = MathHelper.Interpolate(0.0,
								snowData.SnowLoadResultsAcc_2.Drifts_s2,
								snowData.SnowLoadResultsAcc_2.Drifts_Lc,
								snowData.SnowLoadResultsAcc_2.Drifts_s1,
								this.SelectedPS);
							this.SelectedStepAcc2.Length = this.SelectedPS;
							this.SelectedStepAcc2.Value = snowData.SnowLoadResultsAcc_2.Drifts_s2;
						}
						else {
							this.SelectedAccSI_2 = snowData.SnowLoadResultsAcc_2.Drifts_s1;
							this.SelectedStepAcc2.Value = snowData.SnowLoadResultsAcc_2.Drifts_s2;
							this.SelectedStepAcc2.Length = snowData.SnowLoadResultsAcc_2.Drifts_Lc;
						}

						this.SelctedSI2Lock = true;
					}
				}

				// Load cases are rebuilt only after every value above is set. The step objects
				// were changed member by member, so their properties are raised explicitly here.
				this.RebuildSnowLoadCases();

				this.RaisePropertyChanged(nameof(this.SelectedStep));
				this.RaisePropertyChanged(nameof(this.SelectedStepAcc1));
				this.RaisePropertyChanged(nameof(this.SelectedStepAcc2));
				this.RaisePropertyChanged(nameof(this.SnowLoad));
			}
		}
        #region INotifyDataErrorInfo members
        /// <summary>
        /// The viewState argument is ignored: editing is refused only for the CZ country code.
        /// </summary>
        private bool CanEditSnowLoad(Nullable<ViewState> viewState) {
			return this.CountryCode != CountryCode.CZ;
		}

		private void OnErrorsChanged(object sender, string propertyName) {
			this.errorsChangedHandler?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
		}

		#endregion INotifyDataErrorInfo members

		/// <summary>
		/// The `as` cast sets Message to null when UserState is not a string. A negative percentage
		/// leaves the indeterminate state and the value as they were.
		/// </summary>
		private void OnProgressChanged(ProgressChangedEventArgs e) {
			if (e.UserState != null) {
				this.ProgressViewModel.Message = e.UserState as string;
			}

			if (e.ProgressPercentage >= 0) {
				this.ProgressViewModel.IsIndeterminate = false;
				this.ProgressViewModel.Value = e.ProgressPercentage;
			}
        }

		#region MechSnow setters

		/// <summary>
		/// The pitch is passed to the held converter with the parameter string "Alfa", and its
		/// result is unboxed to double. Any non-double result makes the cast throw.
		/// </summary>
		private static double ConvertToDouble(double pitch, ref ConverterHolder converterHolder) {
			return (double)converterHolder.Converter.Convert(pitch, typeof(double), nameof(Alfa), null);
		}
		/// <summary>
		/// A negative value ends with SnowValue back at its previous value, after a pass through
		/// 0.0. Otherwise the value taken from the scene handle is stored.
		/// </summary>
		private void ApplyAcc1Offset(double p) {
            var tempSi = this.SelectedZetLoad.SnowValue;
            if (p < 0) {
                this.SelectedZetLoad.SnowValue = 0.0;
                this.SelectedZetLoad.SnowValue = tempSi;
			}
            else {
                this.SelectedZetLoad.SnowValue = p;
            }
			this.RaisePropertiesChanged(nameof(SnowButtonToolTip));
			this.RaisePropertiesChanged(nameof(HasRoofSlopeChangedForAcc1));
        }
		/// <summary>
		/// The new length is assigned before the check, so a negative value reaches the SelectedPS
		/// setter once before the old value is restored.
		/// </summary>
		private void ApplyDistance1Offset(double p) {
			var tempLC = this.SelectedPS;
			this.SelectedPS = p;
			if (p < 0) {
				this.SelectedPS = tempLC;
			}
			this.RaisePropertiesChanged(nameof(HasRoofSlopeChangedForAcc1));
		}
        private void ApplyDistance2Offset(double p) {
            var tempLC = this.SelectedPS;
            this.SelectedPS = p;
            if (p < 0) {
                this.SelectedPS = tempLC;
            }
        }
		/// <summary>
		/// Uses the same assign-then-restore order as ApplyDistance1Offset, applied to
		/// BasicSnowValue. IsSnowDefined is raised for either result.
		/// </summary>
		private void ApplyAcc1Drift(double p) {
            var tempSi = this.SelectedZetLoad.BasicSnowValue;
            this.SelectedZetLoad.BasicSnowValue = p;
            if (p < 0) {
                this.SelectedZetLoad.BasicSnowValue = tempSi;
			}
            this.RaisePropertiesChanged(nameof(BasicSnowButtonToolTip));
			this.RaisePropertiesChanged(nameof(this.IsSnowDefined));
		}
        /// <summary>
        /// Unlike the length handlers above, a negative length is rejected before assignment, so
        /// the SelectedPS setter never sees it.
        /// </summary>
        private void ApplyAcc1Distance(double p) {
            if (p >= 0) {
                this.SelectedPS = p;
            }
            this.RaisePropertiesChanged(nameof(this.IsSnowDefined));
		}
        private void ApplyAcc2Distance(double p) {
            if (p >= 0) {
                this.SelectedPS = p;
            }
		}

		#endregion MechSnow setters
	}
}
