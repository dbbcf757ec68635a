/*
 * Reacts to property-change notifications by comparing the changed property name against names
 * read from StringTable by index and running the matching follow-up work. Depending on the name,
 * it refreshes scenes, clears stale Results, LoadSummary or selections, trims load forces beyond
 * the bay, raises inputs to their minimums, picks a roof type from the roof angle, and re-raises
 * dependent notifications. The checks at the top can return before any of this. Several names are
 * handled by more than one block, so the order of the blocks decides what runs and in what
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Pelvilor.DataModel;
using Pelvilor.Resources;
using Pelvilor.Common;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.CalcController;

using Pelvilor.ClimaLoads.Services;
using Instances;



namespace Pelvilor.Purlins.ViewModels
{
   public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
   {

      /// <summary>
      /// Names are compared exactly, except that entry 12117 is matched as a prefix, so it filters
      /// a whole family of property names at once.
      /// </summary>
      private void OnSourcePropertyChanged2(object sender, PropertyChangedEventArgs eventData)
      {

         if (eventData.PropertyName.StartsWith(StringTable.DecodeString(12117)) || eventData.PropertyName == StringTable.DecodeString(11236))
            return;


         // A change to entry 12130 is only processed while IsChanged is true; otherwise it is
         // dropped here with no further work.
         if (eventData.PropertyName == StringTable.DecodeString(12130))
            if (IsChanged == false)
               return;

         if (eventData.PropertyName == StringTable.DecodeString(15205) || eventData.PropertyName == StringTable.DecodeString(15147)
            || eventData.PropertyName == StringTable.DecodeString(15178))
            return;



         // Entry 15040 only needs the snow drift scene refreshed, so it returns at once and skips
         // every later block.
         if (eventData.PropertyName == StringTable.DecodeString(15040))
         {
            UpdateSnowDriftScene();
            return;
         }

         // Entry 17333 exits early only in extended mode, after refreshing both wind scenes; in
         // simple mode it falls through to the remaining checks.
         if (IsExtendedMode)
         {
            if (eventData.PropertyName == StringTable.DecodeString(17333))
            {
               UpdateWindPressureScene();
               UpdateWindUpliftScene();
               return;
            }
         }

         // For entry 16464, when the profile is not locked, the three profiles are copied from the
         // selected beam result. The index is range-checked against BeamResults before use.
         // SelectedPackage is cleared in every case, locked or not.
         if (eventData.PropertyName == StringTable.DecodeString(16464))
         {
            if (!IsProfileLocked)
            {

               var x = Results as SameSpanResultsExtendedToBeOptimized;
               if (x != null)
               {

                  if (x.SelectedBeamResults >= 0)
                  {
                     if (x.SelectedBeamResults < x.BeamResults.Count)
                     {

                        var t = x.BeamResults[x.SelectedBeamResults] as SameSpanResultsExtended;


                        // The profiles are copied only when the first profile's leading three
                        // characters equal ProfilePrefix.
                        if (((SameSpanResultsSleevedButt)t).ProfileResults[0].Profile.Substring(0, 3) == ProfilePrefix)
                        {
                           FirstProfile = ((SameSpanResultsSleevedButt)t).ProfileResults[0].Profile;
                           SecondProfile = ((SameSpanResultsSleevedButt)t).ProfileResults[1].Profile;
                           ThirdProfile = ((SameSpanResultsSleevedButt)t).ProfileResults[2].Profile;
                           RaisePropertyChanged(StringTable.DecodeString(16685));
                           RaisePropertyChanged(StringTable.DecodeString(16702));
                           RaisePropertyChanged(StringTable.DecodeString(16719));
                        }
                     }
                  }
               }
            }
            SelectedPackage = null;
         }

         // For entry 14094 with results present, results are shown only when their type matches
         // the mode: extended results in extended mode, non-extended results in simple mode. For
         // any other name, or when Results is null, they are collapsed.
         if (eventData.PropertyName == StringTable.DecodeString(14094) && Results != null)
         {
            if (IsExtendedMode)
            {
               ResultsVisibility = Results is SameSpanResultsExtended ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
               ResultsVisibility = Results is SameSpanResultsExtended ? Visibility.Collapsed : Visibility.Visible;
            }
         }
         else
         {
            ResultsVisibility = Visibility.Collapsed;
         }



         // Changing the system clears the results and marks them invalid. Wind load is
         // recalculated only when calculateWindLoad and IsWindLoadAvailable are both true. The new
         // system is stored on Model between the notifications.
         if (eventData.PropertyName == StringTable.DecodeString(15909))
         {
            SelectSystem(TalvedexSystem);

            Results = null;
            IsResultValid = false;

            if (calculateWindLoad)
            {
               if (IsWindLoadAvailable)
               {
                  RecalculateWindLoadIfNeeded();
               }
            }

            RaisePropertyChanged(StringTable.DecodeString(17670));
            Model.System = TalvedexSystem;
            RaisePropertyChanged(StringTable.DecodeString(17501));
            RaisePropertyChanged(StringTable.DecodeString(16604));
            RaisePropertyChanged(StringTable.DecodeString(17733));
            RaisePropertyChanged(StringTable.DecodeString(17774));

            UpdateSimpleScene();

         }
         else if (eventData.PropertyName == StringTable.DecodeString(15585))
         {

            if (calculateWindLoad)
            {
               if (IsWindLoadAvailable)
               {
                  RecalculateWindLoadIfNeeded();
               }
            }

            // Forces whose cumulative position along the bay exceeds BayLength are removed. For
            // example, with BayLength 6 and DistanceToPrevious values 2, 3 and 2, the positions
            // are 2, 5 and 7, so only the third force is removed.
            List<LoadForce> Tempoutpüt = new List<LoadForce>();


            var x = BayLength;
            double trot = 0;

            Errors.Clear();

            if (LoadForces != null)
            {
               for (int i = 0; i < LoadForces.Count; i++)
               {

                  var temp = LoadForces[i];

                  trot += temp.DistanceToPrevious;



                  if (trot > x)
                  {

                     Tempoutpüt.Add(temp);
                  }
               }


               // Removal runs after the indexed loop so that the list is not shortened while it is
               // being walked by index.
               foreach (var item in Tempoutpüt)
               {
                  LoadForces.Remove(item);

               }
            }


            Model.BayLength = BayLength;

            RaisePropertyChanged(StringTable.DecodeString(17501));


            // The simple scene is only redrawn for bay lengths above 0.01.
            if (BayLength > 0.01)
            {
               UpdateSimpleScene();
            }

         }

         else if (eventData.PropertyName == StringTable.DecodeString(11298))
         {

            var temppie = base[StringTable.DecodeString(13482)];
            // Distorsion is switched on only for StabilityRestriction.IntoDetail and off for every
            // other restriction.
            if (PurlinStability == DataModel.StabilityRestriction.IntoDetail)
            {
               CalculationSettings.Distorsion = true;
            }
            else
            {
               CalculationSettings.Distorsion = false;
            }
            RaisePropertyChanged(StringTable.DecodeString(13482));
         }



         else if (eventData.PropertyName == StringTable.DecodeString(13689))
         {
            RaisePropertyChanged(StringTable.DecodeString(13611));
            // listItems2 is reset between the two notifications, and the stability notification
            // (entry 11298) is raised last so that its handler above also runs.
            listItems2 = null;
            RaisePropertyChanged(StringTable.DecodeString(13648));

            RaisePropertyChanged(StringTable.DecodeString(11298));
         }

         else if (eventData.PropertyName == StringTable.DecodeString(8713))
         {

            RaisePropertyChanged(StringTable.DecodeString(14513));
            RaisePropertyChanged(StringTable.DecodeString(13793));
            RaisePropertyChanged(StringTable.DecodeString(13850));
            RaisePropertyChanged(StringTable.DecodeString(13907));
            RaisePropertyChanged(StringTable.DecodeString(17827));
         }



         // Results are dropped when the changed field does not belong to their type: a name from
         // FieldnamesVisible with non-extended results, or a name from FieldnamesInvisible with
         // extended results.
         if (Results != null)
         {
            if ((FieldnamesVisible(eventData.PropertyName) && !(Results is SameSpanResultsExtended)) || (FieldnamesInvisible(eventData.PropertyName) && Results is SameSpanResultsExtended))
            {
               Results = null;

            }
         }

         // Any of these six names makes LoadSummary stale, so it is cleared and its notification
         // is raised.
         if (eventData.PropertyName == StringTable.DecodeString(16811) || eventData.PropertyName == StringTable.DecodeString(16838) || eventData.PropertyName == StringTable.DecodeString(16865) ||
            eventData.PropertyName == StringTable.DecodeString(16892) || eventData.PropertyName == StringTable.DecodeString(16915) || eventData.PropertyName == StringTable.DecodeString(16938))
         {
            LoadSummary = null;
            RaisePropertyChanged(StringTable.DecodeString(17083));

         }

         // Editing either end marks that end as defined. The guard avoids re-setting a flag that
         // is already true.
         if (eventData.PropertyName == StringTable.DecodeString(16134) || eventData.PropertyName == StringTable.DecodeString(16169))
         {
            if (eventData.PropertyName == StringTable.DecodeString(16134))
            {
               if (!IsLeftEndDefined)
               {
                  IsLeftEndDefined = true;
               }
            }

            if (eventData.PropertyName == StringTable.DecodeString(16169))
            {
               if (!IsRightEndDefined)
               {
                  IsRightEndDefined = true;
               }
            }
         }

         if (eventData.PropertyName == StringTable.DecodeString(14094) && IsExtendedMode)
         {
            UpdateSnowDriftScene();
            UpdateWindPressureScene();
            UpdateWindUpliftScene();
            UpdateSnowPointLoadScene();
            RaisePropertyChanged(StringTable.DecodeString(17733));
            RaisePropertyChanged(StringTable.DecodeString(17774));
         }

         if (eventData.PropertyName == StringTable.DecodeString(14094))
         {
            if (!IsExtendedMode)
            {
               UpdateSimpleScene();
               RaisePropertyChanged(StringTable.DecodeString(17733));
               RaisePropertyChanged(StringTable.DecodeString(17774));
            }
         }

         if (eventData.PropertyName == StringTable.DecodeString(14094))
         {
            RaisePropertyChanged(StringTable.DecodeString(13726));
            RaisePropertyChanged(StringTable.DecodeString(13793));
            RaisePropertyChanged(StringTable.DecodeString(13850));
            RaisePropertyChanged(StringTable.DecodeString(17670));
            RaisePropertyChanged(StringTable.DecodeString(13956));
            RaisePropertyChanged(StringTable.DecodeString(13907));

            // The first top and bottom restraints are reset to their defaults only when a reset is
            // pending in extended mode. The flag is cleared before the writes, so each pending
            // request resets them once.
            if (IsExtendedMode && IsSpacingResetPending)
            {
               IsSpacingResetPending = false;
               TopRestraints[0].Value = DefaultTopRestraint;
               BottomRestraints[0].Value = DefaultBottomRestraint;
            }

            if (IsExtendedMode)
            {
               if (IsStabilityModified)
               {
                  IsStabilityModified = false;
               }
            }
         }

         if (eventData.PropertyName == StringTable.DecodeString(15585))
         {
            // The backing field is passed by ref, and BayLength is reassigned only when
            // ClampBayLength reports that it changed the value.
            double newBayLength = bayLength;
            if (ClampBayLength(TalvedexSystem, IsExtendedMode, ref newBayLength))
            {
               BayLength = newBayLength;
            }
         }

         if (eventData.PropertyName == StringTable.DecodeString(15801))
         {

            // When snow load is enabled, SnowData is created once with the defaults from
            // SnowRegionProvider for CountryCode. It is then marked modified and accidental snow
            // load is switched on; an existing SnowData is kept. The notifications below are
            // raised whether snow load is enabled or not.
            if (IsSnowLoadEnabled)
            {
               if (SnowData == null)
               {

                  SnowRegionProvider snowRegionProvider = new SnowRegionProvider(CountryCode);
                  SnowData = new SnowLoad();
                  snowRegionProvider.SetDefault(SnowData);


               }
               IsSnowLoadModified = true;
               SnowData.IsSnowLoadAcc1 = true;


            }
            RaisePropertyChanged(StringTable.DecodeString(13726));
            RaisePropertyChanged(StringTable.DecodeString(13793));
            RaisePropertyChanged(StringTable.DecodeString(13850));
         }

         // Entry 10588 refreshes the drift scene only in extended mode; the other names listed
         // here refresh it in either mode.
         if ((IsExtendedMode && eventData.PropertyName == StringTable.DecodeString(10588)) || eventData.PropertyName == StringTable.DecodeString(15888) ||
            eventData.PropertyName == StringTable.DecodeString(15774) || eventData.PropertyName == StringTable.DecodeString(14258) ||
            eventData.PropertyName == StringTable.DecodeString(14233) || eventData.PropertyName == StringTable.DecodeString(14279) ||
            eventData.PropertyName == StringTable.DecodeString(14341) || eventData.PropertyName == StringTable.DecodeString(14312) ||
            eventData.PropertyName == StringTable.DecodeString(14374))
         {
            UpdateSnowDriftScene();
         }

         if ((IsExtendedMode && eventData.PropertyName == StringTable.DecodeString(16583)) || eventData.PropertyName == StringTable.DecodeString(16558))
         {
            UpdateWindPressureScene();
            UpdateSnowPointLoadScene();
         }

         // The drift height input is raised to its minimum when it is lower. For example, with a
         // minimum of 0.5 and an input of 0.3, the input becomes 0.5 and the drift scene is
         // redrawn again.
         if (eventData.PropertyName == StringTable.DecodeString(10588) && DriftHeightInput != null)
         {
            if (MinimumDriftHeight > DriftHeightInput.Value)
            {
               DriftHeightInput.Value = MinimumDriftHeight;
               UpdateSnowDriftScene();
            }
         }

         if (eventData.PropertyName == StringTable.DecodeString(15888))
         {
            if (DriftWidthInput != null)
            {
               if (MinimumDriftWidth > DriftWidthInput.Value)
               {
                  DriftWidthInput.Value = MinimumDriftWidth;
                  UpdateSnowDriftScene();
               }
            }
         }

         if (eventData.PropertyName == StringTable.DecodeString(15774))
         {
            if (ObstructionHeightInput != null)
            {
               if (MinimumObstructionHeight > ObstructionHeightInput.Value)
               {
                  ObstructionHeightInput.Value = MinimumObstructionHeight;
                  UpdateSnowDriftScene();
               }
            }
         }
         else if (eventData.PropertyName == StringTable.DecodeString(12733))
         {
            IsRoofTypeEditable = true;

            // The roof type follows the angle, compared in degrees. Above RoofAngleMax, the type
            // becomes TrapezeSheeting and is locked. From RoofAngleMin up to RoofAngleMax, it
            // becomes SpecialMetal and stays editable. Below RoofAngleMin, it becomes SpecialMetal
            // and is locked.
            if (RoofAngle * 180 / Math.PI > CalculationSettings.RoofAngleMax * 180 / Math.PI)
            {
               RoofType = RoofType.TrapezeSheeting;
               RaisePropertyChanged(StringTable.DecodeString(15757));
               IsRoofTypeEditable = false;

            }


            if (RoofAngle * 180 / Math.PI <= CalculationSettings.RoofAngleMax * 180 / Math.PI)
            {
               RoofType = RoofType.SpecialMetal;
               RaisePropertyChanged(StringTable.DecodeString(15757));
            }

            if (RoofAngle * 180 / Math.PI < CalculationSettings.RoofAngleMin * 180 / Math.PI)
            {
               RoofType = RoofType.SpecialMetal;
               RaisePropertyChanged(StringTable.DecodeString(15757));
               IsRoofTypeEditable = false;

            }



            // The sheeting selection is cleared on every roof angle change. Validation is skipped
            // for CountryCode.Serbian here, but it still runs when the roof type itself changes.
            SelectedSheeting = null;

            if (CountryCode != CountryCode.Serbian)
            {
               ValidateRoofAngleRules();
            }
            RaisePropertyChanged(StringTable.DecodeString(17874));
            RaisePropertyChanged(StringTable.DecodeString(17565));
         }
         else if (eventData.PropertyName == StringTable.DecodeString(15757))
         {
            ValidateRoofAngleRules();
            RaisePropertyChanged(StringTable.DecodeString(13482));
            RaisePropertyChanged(StringTable.DecodeString(17874));
         }

         // In extended mode, these wind inputs mark the wind load as out of date and redraw the
         // matching pressure or uplift scene.
         if (IsExtendedMode)
         {
            if (eventData.PropertyName == StringTable.DecodeString(16339) || eventData.PropertyName == StringTable.DecodeString(16427))
            {
               IsWindLoadCurrent = false;
               UpdateWindPressureScene();
            }

            if (eventData.PropertyName == StringTable.DecodeString(16103) || eventData.PropertyName == StringTable.DecodeString(16255))
            {
               IsWindLoadCurrent = false;
               UpdateWindUpliftScene();
            }

            // For entry 15738, the stored purlin snow results are cleared when there are any,
            // after null checks on SnowData and its results.
            if (eventData.PropertyName == StringTable.DecodeString(15738))
            {
               if (SnowData != null)
               {
                  if (SnowData.SnowLoadResults != null)
                  {
                     if (SnowData.SnowLoadResults.PurlinsSnowResult.Any())
                     {
                        SnowData.SnowLoadResults?.PurlinsSnowResult.Clear();
                     }
                  }
               }
            }
         }


      }

   }
}
