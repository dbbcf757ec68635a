/*
 * Handles the eaves view model's dialog actions, link events and property-change reactions.
 * Dialogs for sandwich panels and wind loads write their results back into model properties, and
 * the link handler binds several properties to shared side-rails data. The change handlers
 * re-raise dependent notifications, rebuild strut flags and snow-load cases, and clamp spacing
 * values to their limits. Many changes end by collapsing the results view and nulling
 * CheckResults, so results from an earlier calculation are not shown against edited inputs. The
 * dialog actions turn error validation off while they run and back on afterwards.
 */
using Prism.Commands;
using Prism.Events;
using Syncfusion.XlsIO.Base;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CI;
using Instances;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Wind;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Common;
using Pelvilor.Resources.Properties;
using System.ComponentModel.DataAnnotations;
using __Resources = Pelvilor.Resources.Properties.Resources;
using Pelvilor.ClimaLoads.Services;

namespace Pelvilor.Purlins.ViewModels
{
	public partial class EavesViewModel : ModuleViewModel<EavesData>, INotifyDataErrorInfo, ITabEventHandler
	{
		/// <summary>
		/// Validation is off while the modal dialog runs. A null result leaves both panel
		/// properties untouched, but validation is still re-enabled at the end. When a panel is
		/// returned, the selection is logged before it is stored.
		/// </summary>
		private void EditSandwichPanel()
		{
		    var dialogService = ServiceLocator.GetInstance<IDialogService>();

		    DisableErrorsValidation();

		    // The dialog edits the PUR/PIR panel under that stability and the mineral-wool panel
		    // otherwise, as the checks pick them. The result is written back to the same property below.
		    var modelInfo = PurlinStability == StabilityRestriction.PanelsPUR_PIR
		        ? SandwichPanelDataPUR
		        : SandwichPanelDataMW;

		    var sandwichPanelData = dialogService.ShowSandwichPanelDialog(modelInfo);
		    if (sandwichPanelData != null)
		    {
		        var eventInfo = new CLogEventInformation()
		        {
		            EventAction = __Resources.EVENT_ACTION_SELECT_ITEMC,
		            EventLabel = WallCladdingType.ToString()
		        };
		        LogEventInformationC(eventInfo);

		        if (PurlinStability == StabilityRestriction.PanelsPUR_PIR)
		        {
		            SandwichPanelDataPUR = sandwichPanelData;
		        }
		        else
		        {
		            SandwichPanelDataMW = sandwichPanelData;
		        }
		    }

		    EnableErrorsValidation();
		}

		private void OpenCladdingEditor()
		{
		    linkData.EventBus.Publish(new StartCladdingEditorEvent());
		}

		private void OnModuleChanged(Project.Modules moduleName)
		{
			// Only a switch to the SameSpans module opens the file browser. Every other module
			// value is ignored.
			if (moduleName == Project.Modules.SameSpans) BrowseForFile();
		}

		/// <summary>
		/// A null viewState returns before validation is disabled, so there is nothing to
		/// re-enable. Angle is kept in radians, but the dialog works in degrees. For example, Angle
		/// = π/6 is passed as 30, and a returned AngleAlpha of 30 becomes π/6 again. Any exception
		/// from the dialog or from the updates shows a message box. The finally block re-enables
		/// validation on every path after the null check.
		/// </summary>
		private void CalculateWindLoad(ViewState? viewState)
		{
			if (viewState == null) return;
			DisableErrorsValidation();
			var dialogService = ServiceLocator.GetInstance<IDialogService>();
			try
			{
				var projectItem = GetProjectItem();
				WindLoad windModuleData = dialogService.ShowWindModuleDialog(viewState.Value, projectItem, CountryCode,
					WindLoad,
					Angle / Math.PI * 180, false);
				if (windModuleData != null)
				{
					var eventInfo = new CLogEventInformation()
					{
					    EventAction = __Resources.EVENT_ACTION_WIND_UPDATE_MASTER,
					    EventLabel = WallCladdingType.ToString(),
                    };
					LogEventInformationC(eventInfo);
					// WindLoad is assigned first. The two update calls below take windModuleData
					// directly, and Angle is overwritten last from the returned alpha.
					WindLoad = windModuleData;
					UpdatePanelsEavesWindUplift(viewState.Value, windModuleData);
					ApplyWindZoneResult(viewState.Value, windModuleData);
					Angle = (windModuleData.AngleAlpha / 180) * Math.PI;
				}
			}
			catch (Exception e)
			{
				MessageBoxResult messageBoxResult = dialogService.ShowMessageBox(
				__Resources.MESSAGE_WIND_NOT_CALC,
				null,
				MessageBoxButton.OK,
				MessageBoxImage.None);
			}
			finally
			{
				EnableErrorsValidation();
			}
		}

		private void OnEavesBeamDataChanged(SideRailsEavesBeamDataEvent args)
		{
			// OTHER_CHANGED is a no-op. A settings change refreshes the tab context and then
			// clears IsChanged, so the refresh is not left marked as an edit. A failed calculation
			// deactivates the tab. A successful one stores the current model in the project item.
			switch (args.Reason)
			{
				case SideRailsEavesBeamDataEvent.ReasonType.OTHER_CHANGED:
					break;
				case SideRailsEavesBeamDataEvent.ReasonType.SETTING_CHANGED:
					UpdateTabContext();
					IsChanged = false;
					break;
				case SideRailsEavesBeamDataEvent.ReasonType.CALCULATION_FAILED:
					OnTabDeactivated();
					break;
				case SideRailsEavesBeamDataEvent.ReasonType.CALCULATION_SUCCEEDED:
					eavesBeamProjectItem.EavesBeam = GetModel();
					break;
			}
		}

		private void HandleOnlineModuleLink(OnlineModuleLinkEventArgs args)
		{
			// The cast throws if the event carries any other data type.
			linkData = (SideRailsOnlineLinkData)args.Data;
			eavesBeamProjectItem = linkData.ProjectItem;

			// The stored model is loaded before the binder is built. The copy below therefore
			// overwrites the bound properties with the linked values rather than the other way
			// round.
			if (eavesBeamProjectItem.EavesBeam != null)
				SetModel(eavesBeamProjectItem.EavesBeam);

			propertyBinder = new PropertyBinder(this, linkData, true)
				.Bind(nameof(BeamLength), nameof(SideRailsOnlineLinkData.Span))
				.Bind(nameof(CladdingType), nameof(SideRailsOnlineLinkData.CladdingType))
				.Bind(nameof(CladdingWeight), nameof(SideRailsOnlineLinkData.CladdingWeight))
				.Bind(nameof(WindLoad), nameof(SideRailsOnlineLinkData.WindData))
				.Bind(nameof(WindPressure), nameof(SideRailsOnlineLinkData.WindPressure))
				.Bind(nameof(WindUplift), nameof(SideRailsOnlineLinkData.WindUplift))
				.Bind(nameof(DistanceToSideRails), nameof(SideRailsOnlineLinkData.DistanceToSideRails))
				.Bind(nameof(WallLoadingHeight), nameof(SideRailsOnlineLinkData.WallLoadingHeight));

			propertyBinder.CopySecondToFirst();

			OnTabActivated();
		}

		private void OnChildPropertyChanged(object changingModel, PropertyChangedEventArgs args)
		{
			// The child's property name is always re-raised on this view model first. It is raised
			// before the case-specific work below.
			RaisePropertyChanged(args.PropertyName);

			switch (args.PropertyName)
			{
				case nameof(Model):
					{
						// Each index in the spacing band sets one Struts flag, parsed from a
						// decoded prefix plus the index, and marks that slot. For example, a band
						// of 1..3 gives flags 1, 2 and 3 and the array [false, true, true, true,
						// false]. An index outside 0..4 overflows the array, and Enum.Parse throws
						// for a name with no member.
						GetPurlinSpacingBand(out var minIndex, out var maxIndex);
						var struts = Struts.Nil;
                        var isStrutCalculated = new[] { false, false, false, false, false };
                        for (var i = minIndex; i <= maxIndex; i++)
						{
							struts |= (Struts)System.Enum.Parse(typeof(Struts), StringTable.DecodeString(14924) + i.ToString());
							isStrutCalculated[i] = true;
						}

						// Nothing changes unless the flag pattern differs. Struts is replaced by
						// the band mask only when the current selection's counts are not a subset
						// of the band's counts, so a selection inside the band is kept.
						if (!isStrutCalculated.SequenceEqual(IsStrutCalculated))
						{
							IsStrutCalculated = isStrutCalculated;
							var newStruts = Struts.GetStrutsCount();
							var oldStruts = struts.GetStrutsCount();
							if (!newStruts.IsSubsetOf(oldStruts))
							{
								Struts = struts;
							}
						}

						break;
					}
				// A weight change alters all four downward-load values, so each is notified.
				case "Weight":
					RaisePropertyChanged(nameof(PanelsDownwardLoadCharacteristic));
					RaisePropertyChanged(nameof(PanelsEavesDownwardLoadCharacteristic));
					RaisePropertyChanged(nameof(FrameDownwardLoadCharacteristic));
					RaisePropertyChanged(nameof(PanelsEavesDownwardLoad));
					break;
				case nameof(WindLoad):
					UpdateSnowLoadAcc2();
					break;
				case nameof(IsWindCalculated):
					UpdateSnowLoadAcc1();
					break;
				case "SpanInfo":
					// The fixing distance is raised to at least FirstSpan, so FirstSpan 6.0 with
					// FixingDistance 4.5 gives 6.0. Snow cases are rebuilt whether or not it
					// moved.
					if (FixingDistance != null && FirstSpan > FixingDistance.Value)
					{
						FixingDistance.Value = FirstSpan;
					}

					RebuildSnowLoadCases();
					break;
				// These three return before the results are cleared, so changing them keeps the
				// current results visible.
				case nameof(Rafter):
				case nameof(DeadEavesLeft):
				case nameof(DeadEavesRight):
					return;
			}

			// Every property name not handled above, including unlisted ones, reaches this point
			// and hides the results.
			ResultsVisibility = Visibility.Collapsed;
			CheckResults = null;
		}

		/// <summary>
		/// The if-blocks run in order, and several return early; those that return skip the results
		/// reset at the end. The before and after values are not read.
		/// </summary>
		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			// Matching this decoded name notifies two other decoded names and PurlinStability. It
			// also drops cachedListItems.
			if (propertyName == StringTable.DecodeString(13689))
			{
				RaisePropertyChanged(StringTable.DecodeString(13611));
				cachedListItems = null;
				RaisePropertyChanged(StringTable.DecodeString(13648));
				RaisePropertyChanged(nameof(PurlinStability));
			}

			// These names are only re-raised, so they never hide results.
			if (propertyName == nameof(PanelsEavesDownwardLoadCharacteristic) ||
				propertyName == nameof(FrameDownwardLoadCharacteristic) ||
				propertyName == StringTable.DecodeString(14027))
			{
				RaisePropertyChanged(propertyName);
				return;
			}

			if (propertyName == nameof(PurlinStability))
			{
				// Full stability forces Distorsion on and creates default settings if none exist.
				// Any other stability turns Distorsion off only when settings already exist.
				if (PurlinStability == StabilityRestriction.Full)
				{
					if (EavesCalculationSettings == null)
						EavesCalculationSettings = EavesCalculationSettings.Default;

					EavesCalculationSettings.Distorsion = true;
				}
				else if (EavesCalculationSettings != null)
				{
					EavesCalculationSettings.Distorsion = false;
				}
			}

			// This is a prefix match, so every property whose name begins with
			// LocalInternalTransition is re-raised and returns here.
			if (propertyName.StartsWith(nameof(LocalInternalTransition)))
			{
				RaisePropertyChanged(propertyName);
				return;
			}

            // These six inputs refresh both accidental snow flags and the snow cases. SpanInfo and
            // FixingDistance then also get the specific handling below.
            if (propertyName == "SpanInfo" ||
                propertyName == nameof(FixingDistance) ||
                propertyName == "BeamType" ||
                propertyName == "EavesBeamStatic" ||
                propertyName == "BatteningWeight" ||
                propertyName == "EavesBeamSteels")
            {
                UpdateSnowLoadAcc1();
                UpdateSnowLoadAcc2();
                RebuildSnowLoadCases();
            }

			// SpanInfo notifies its derived span and load values and returns, so this path keeps
			// the results.
			if (propertyName == "SpanInfo")
			{
				RaisePropertyChanged(nameof(Spans));
				RaisePropertyChanged(nameof(FirstSpan));
				RaisePropertyChanged(nameof(SecondSpan));
				RaisePropertyChanged(nameof(PanelsEavesDownwardLoadCharacteristic));
				RaisePropertyChanged(nameof(FrameDownwardLoadCharacteristic));
				RaisePropertyChanged(propertyName);
				return;
			}

			if (propertyName == nameof(FixingDistance))
			{
				if (FixingDistance != null)
                {
                    if (FirstSpan > FixingDistance.Value)
                    {
                        FixingDistance.Value = FirstSpan;
                        RebuildSnowLoadCases();
                    }
                }
			}

            if (propertyName == nameof(EavesData.IsSnowLoadAcc1))
            {
                // Enabling the first accidental case creates a country-default snow load if none
                // exists. For SK the second case is switched on too. Disabling it leaves SnowLoad
                // unchanged.
                if (IsSnowLoadAcc1)
                {
                    if (SnowLoad == null)
                    {
                        var snowRegionProvider = new SnowRegionProvider(CountryCode);
                        SnowLoad = new DataModel.Snow.SnowLoad();
                        snowRegionProvider.SetDefault(SnowLoad);
                    }

                    SnowLoad.IsSnowLoadAcc1 = true;
                    if (CountryCode == CountryCode.SK)
                    {
                        SnowLoad.IsSnowLoadAcc2 = true;
                    }
                }

                RaisePropertyChanged(nameof(Spans));
                RaisePropertyChanged(nameof(FirstSpan));
            }

            // As with the fixing distance, a clamp triggers a rebuild of the snow cases, and an
            // in-range value does not.
            if (propertyName == nameof(BatteningSpacing))
            {
                if (BatteningSpacing != null)
                {
                    // The batten spacing is capped at MaximalBattingDistance when it exceeds it.
                    if (BatteningSpacing.Value > MaximalBattingDistance)
                    {
                        BatteningSpacing.Value = MaximalBattingDistance;
                        RebuildSnowLoadCases();
                    }
                }
            }

			if (propertyName == nameof(StabilityBracing))
			{
				if (StabilityBracing != null)
                {
                    // Stability bracing is clamped up to its minimal spacing, as the fixing distance is to FirstSpan.
                    if (StabilityBracingMinimalSpacing > StabilityBracing.Value)
                    {
                        StabilityBracing.Value = StabilityBracingMinimalSpacing;
                        RebuildSnowLoadCases();
                    }
                }
			}

            RaisePropertyChanged(propertyName);

			if (propertyName == nameof(Model))
			{
				// Under the UnitTest argument, the band is fixed to 0..4, so all five struts are
				// computed without calling GetPurlinSpacingBand.
				var isUnitTest = Pelvilor.Common.CommandLineArgs.Contains("UnitTest");
				var minIndex = 0;
				var maxIndex = 4;
				if (!isUnitTest)
				{
					GetPurlinSpacingBand(out minIndex, out maxIndex);
				}

                var struts = Struts.Nil;
                var isStrutCalculated = new[] { false, false, false, false, false };
                for (var i = minIndex; i <= maxIndex; i++)
                {
                    struts |= (Struts)System.Enum.Parse(typeof(Struts), StringTable.DecodeString(14924) + i.ToString());
                    isStrutCalculated[i] = true;
                }

                if (!isStrutCalculated.SequenceEqual(IsStrutCalculated))
                {
                    IsStrutCalculated = isStrutCalculated;
                    var newStruts = Struts.GetStrutsCount();
                    var oldStruts = struts.GetStrutsCount();
                    if (!newStruts.IsSubsetOf(oldStruts))
                    {
                        Struts = struts;
                    }
                }

                UpdateSnowLoadAcc1();
                UpdateSnowLoadAcc2();
                RebuildSnowLoadCases();
			}
			else if (
				propertyName == nameof(Rafter) ||
				propertyName == nameof(DeadEavesLeft) ||
				propertyName == nameof(DeadEavesRight)
			)
			{
				// Any of the three notifies both dead-eaves properties and returns before the
				// results are cleared.
				RaisePropertyChanged(nameof(DeadEavesLeft));
				RaisePropertyChanged(nameof(DeadEavesRight));
				return;
			}
			else if (propertyName == "BeamType")
			{
				RaisePropertyChanged(propertyName);
				return;
			}

			// All remaining names end here and hide the results.
			RaisePropertyChanged(propertyName);
			ResultsVisibility = Visibility.Collapsed;
			CheckResults = null;
		}

		/// <summary>
		/// Only the SameSpans module resets wind state. WindLoad is cleared only if it was
		/// calculated, while the uplift hash and the referenced wind data are cleared in every
		/// case.
		/// </summary>
		private void ResetWindState(Project.Modules moduleName)
		{
			if (moduleName == Project.Modules.SameSpans)
			{
				if (IsWindCalculated)
				{
					WindLoad = null;
				}

				WindUpliftStrutsHash = string.Empty;
				ReferencedWindData = null;
			}
		}
	}
}
