/*
 * Sets up the eaves purlin view model for a chosen country and exposes the scene, snow-drawing and
 * visibility properties the view binds to. InitializeViewModel loads profiles, assigns default
 * geometry, bolt and snow values, creates the load child view model once, and raises change
 * notifications for computed properties. Most visibility getters are derived from CountryCode, the
 * SnowLoad flags and IsSnowLoadInExtendedInput, so they rely on CountryCode being set during
 * initialization. RebuildSnowLoadCases reads the current SnowCombiDrawing selection, turns the
 * matching drift data into line-load segments along BeamLength and stores the result in
 * Scene2DSnow, whose setter notifies with cloned old and new scenes.
 */
using MyToolkit.Model;
using Prism.Ioc;
using Prism.Regions;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.SandwichPanel;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Scene;
using Pelvilor.Common.Tabs;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Instances;
using MessageBox = Pelvilor.Common.MessageBox;

namespace Pelvilor.Purlins.ViewModels
{
    public partial class EavesViewModel : ModuleViewModel<EavesData>, INotifyDataErrorInfo, ITabEventHandler
    {
        public override void InitializeViewModel(CountryCode countryCode)
        {
            string alertMessage = ProfilesHelper.InitializeProfiles(ProfilesE.GetInstance(countryCode), ProfileType.E, true);
            // Only a non-empty alert string from profile loading raises a message box; null and
            // empty both skip it.
            if (!string.IsNullOrEmpty(alertMessage))
            {
                MessageBoxResult result = MessageBox.Show(alertMessage, string.Empty, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            RoofAngle = 0.2617993877991494;
            BeamLength = 6;
            LoadHorizontalDistance = 1;
            Struts = Struts.S0 | Struts.S1 | Struts.S2 | Struts.S3;
            TiedHeight = 1.6;
            Length = 8;
            FlexuralMembers = 3;
            Thickness = 2.4;
            MembraneAction = true;
            SwReduction = 0.2;
            SwSteelThickness = 0.2;
            Wind_BoltRowDistance = 100;
            Wind_BoltColumnDistance = 0.5;
            Uplift_BoltRowDistance = 100;
            Uplift_BoltColumnDistance = 150;

            // Created only on the first call, so repeated initialization keeps the existing
            // instance and does not subscribe OnChildPropertyChanged a second time. The drift
            // setup below reads LoadViewModel.SnowLoad, so it must be non-null past this block.
            if (LoadViewModel == null)
            {
                LoadViewModel = LoadViewModel.CreateForCountry(countryCode);
                LoadViewModel.PropertyChanged += OnChildPropertyChanged;
            }

            AccidentalSnow_Rule = 800;
            // LoadWidthOrigin writes through to LoadHorizontalDistance, so this replaces the 1 set
            // above: LoadHorizontalDistance is 1, differs from 800, and becomes 800.
            LoadWidthOrigin = 800;
            SandwichPanelDataPUR = SandwichPanelViewModel.GetDefault(StabilityRestriction.Wind);
            SandwichPanelDataMW = SandwichPanelViewModel.GetDefault(StabilityRestriction.Uplift);
            FireResistanceData = FireResistanceViewModel.GetDefault(countryCode);

            // Set here, before the CZ branch builds SnowRegionProvider from CountryCode and before
            // the visibility notifications below, which all read it.
            CountryCode = countryCode;

            // Each of the three drift objects starts at the load view model's snow load with
            // length 4; RebuildSnowLoadCases picks one of them by SnowCombiDrawing.
            SnowDrifts = new SnowDrifts();
            SnowDrifts.Value = LoadViewModel.SnowLoad;
            SnowDrifts.Length = 4;
            IsOpeningSnowDriftBottom = false;

            // Only CZ gets a fresh SnowLoad with both accidental flags on; for other codes the
            // existing SnowLoad is left as it is and only the two drawing flags are cleared.
            if (countryCode == CountryCode.CZ)
            {
                IsVisible_SnowDrawingPermanent_SnowLoadShowAcc2 = true;
                IsVisible_SnowDrawingPermanent_SnowLoadShowAcc1 = true;

                SnowRegionProvider snowRegionProvider2 = new SnowRegionProvider(CountryCode);
                SnowLoad = new SnowLoad();
                snowRegionProvider2.SetDefault(snowLoad);
                SnowLoad.IsSnowLoadAcc2 = true;
                SnowLoad.IsSnowLoadAcc1 = true;
            }
            else
            {
                IsVisible_SnowDrawingPermanent_SnowLoadShowAcc1 = false;
                IsVisible_SnowDrawingPermanent_SnowLoadShowAcc2 = false;
            }

            SnowCombiDrawing_SnowDriftDistRight = new SnowDrifts();
            SnowCombiDrawing_SnowDriftDistRight.Value = LoadViewModel.SnowLoad;
            SnowCombiDrawing_SnowDriftDistRight.Length = 4;

            SnowCombiDrawing_SnowDriftDistLeftDrawing_Acc2 = new SnowDrifts();
            SnowCombiDrawing_SnowDriftDistLeftDrawing_Acc2.Value = LoadViewModel.SnowLoad;
            SnowCombiDrawing_SnowDriftDistLeftDrawing_Acc2.Length = 4;

            EavesCalculationSettings = EavesCalculationSettings.Default;


            // Apart from SnowCombiDrawing, these are getter-only values computed from CountryCode,
            // SnowLoad and the input mode, so bindings refresh only when they are raised here.
            RaisePropertyChanged(nameof(SnowCombiDrawing));
            RaisePropertyChanged(nameof(IsSnowLoadInExtendedInputVisibility));
            RaisePropertyChanged(nameof(IsVisibleSnowModuleBasic));
            RaisePropertyChanged(nameof(IsVisibleSnowLoadDrawingPermanent));
            RaisePropertyChanged(nameof(IsVisibleSnowLoadDrawingAcc2));
            RaisePropertyChanged(nameof(IsVisibleSnowLoadDrawingAcc1));

            // Load cases and combinations are generated last, for a roof structure under the
            // country passed in.
            CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(countryCode, CombinationStructure.Roof);
        }

        /// <summary>
        /// Backed by leftScene; Scene2DUplift and Scene2DSnow below follow the same pattern with
        /// rightScene and centreScene.
        /// </summary>
        public WindSnowScene Scene2DPressure
        {
            get => leftScene;

            set
            {
                if (Equals(leftScene, value))
                {
                    return;
                }
                // Equal values return early with no notification. Otherwise Notify receives
                // Clone() results of the old and new scenes, or null when a scene is absent,
                // rather than the live instances.
                object oldScene = leftScene != null ? leftScene.Clone() : null;
                leftScene = value;
                object newScene = value != null ? value.Clone() : null;
                this.Notify(nameof(Scene2DPressure), oldScene, newScene);
            }
        }

        public WindSnowScene Scene2DUplift
        {
            get => rightScene;

            set
            {
                if (Equals(rightScene, value))
                {
                    return;
                }
                object oldScene = rightScene != null ? rightScene.Clone() : null;
                rightScene = value;
                object newScene = rightScene != null ? rightScene.Clone() : null;
                this.Notify(nameof(Scene2DUplift), oldScene, newScene);
            }
        }

        public WindSnowScene Scene2DSnow
        {
            get => centreScene;

            set
            {
                if (Equals(centreScene, value))
                {
                    return;
                }
                object oldScene = centreScene != null ? centreScene.Clone() : null;
                centreScene = value;
                object newScene = centreScene != null ? centreScene.Clone() : null;
                this.Notify(nameof(Scene2DSnow), oldScene, newScene);
            }
        }

        public SnowCombiDrawing SnowCombiDrawing
        {
            get => snowCombiDrawing;

            set
            {
                // On a change, Set stores the value and the before and after values are then also
                // passed to Notify.
                if (snowCombiDrawing == value)
                {
                    return;
                }
                object oldPagerIndex = SnowCombiDrawing;
                Set(nameof(SnowCombiDrawing), ref snowCombiDrawing, value);
                object newPagerIndex = SnowCombiDrawing;
                this.Notify(nameof(SnowCombiDrawing), oldPagerIndex, newPagerIndex);
            }
        }

        /// <summary>
        /// True for EN, SK, PL and CZ alike, so EN is included even though the name lists only
        /// three codes.
        /// </summary>
        public bool IsSnowModuleAndCodeCzSkPl
        {
            get
            {
                if (CountryCode == CountryCode.EN
                    || CountryCode == CountryCode.SK
                    || CountryCode == CountryCode.PL
                    || CountryCode == CountryCode.CZ)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Visible only for those four codes when SnowLoad exists and at least one of its
        /// accidental flags is set; a null SnowLoad collapses it. The Acc1 and Acc2 variants below
        /// each test a single flag.
        /// </summary>
        public Visibility IsVisibleSnowLoadDrawingPermanent
        {
            get
            {
                if (CountryCode == CountryCode.EN
                    || CountryCode == CountryCode.SK
                    || CountryCode == CountryCode.PL
                    || CountryCode == CountryCode.CZ)
                {
                    if (SnowLoad != null)
                    {
                        if (SnowLoad.IsSnowLoadAcc1 || SnowLoad.IsSnowLoadAcc2)
                        {
                            return Visibility.Visible;
                        }
                    }
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility IsVisibleSnowLoadDrawingAcc1
        {
            get
            {
                if (CountryCode == CountryCode.EN
                    || CountryCode == CountryCode.SK
                    || CountryCode == CountryCode.PL
                    || CountryCode == CountryCode.CZ)
                {
                    if (SnowLoad != null)
                    {
                        if (SnowLoad.IsSnowLoadAcc1)
                        {
                            return Visibility.Visible;
                        }
                    }
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility IsVisibleSnowLoadDrawingAcc2
        {
            get
            {
                if (CountryCode == CountryCode.EN
                    || CountryCode == CountryCode.SK
                    || CountryCode == CountryCode.PL
                    || CountryCode == CountryCode.CZ)
                {
                    if (SnowLoad != null && SnowLoad.IsSnowLoadAcc2)
                    {
                        return Visibility.Visible;
                    }
                }

                return Visibility.Collapsed;
            }
        }

        public double LoadWidthOrigin
        {
            // This property has no storage of its own and always reads LoadHorizontalDistance. The
            // cached field only holds the last width set here.
            get => LoadHorizontalDistance;
            set
            {
                // The guard compares against LoadHorizontalDistance, not cachedSnowBase, so
                // setting the current distance again does nothing even if the cached field
                // differs.
                if (LoadHorizontalDistance == value)
                {
                    return;
                }
                // Read through the getter before the write, so the old value is the previous
                // LoadHorizontalDistance.
                object loadWidthOriginOld = LoadWidthOrigin;
                Set(nameof(LoadWidthOrigin), ref cachedSnowBase, value);
                LoadHorizontalDistance = cachedSnowBase;
                object loadWidthOriginNew = LoadWidthOrigin;
                this.Notify(nameof(LoadWidthOrigin), loadWidthOriginOld, loadWidthOriginNew);
            }
        }

        public bool AccidentalSnowIsVisible
        {
            get
            {
                // Only NL and SE hide accidental snow; every other code shows it.
                if (CountryCode == CountryCode.NL || CountryCode == CountryCode.SE)
                {
                    return false;
                }

                return true;
            }
        }

        public Visibility IsVisibleSnowModuleBasic
        {
            get
            {
                if (CountryCode == CountryCode.EN
                    || CountryCode == CountryCode.PL
                    || CountryCode == CountryCode.CZ
                    || CountryCode == CountryCode.SK)
                {
                    // For the four codes this is the counterpart of
                    // IsSnowLoadInExtendedInputVisibility: basic input shows when extended input
                    // is off. Other codes never see the basic module.
                    if (!IsSnowLoadInExtendedInput)
                    {
                        return Visibility.Visible;
                    }
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility IsSnowLoadInExtendedInputVisibility
        {
            get
            {

                // NL never shows extended input; any other code, including those outside the four,
                // shows it whenever IsSnowLoadInExtendedInput is true.
                if (CountryCode == CountryCode.NL)
                {
                    return Visibility.Collapsed;
                }

                if (!IsSnowLoadInExtendedInput)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility VisibilityAccidentalCodeCZPL_Rule
        {
            get
            {
                if (CountryCode == CountryCode.EN
                    || CountryCode == CountryCode.PL
                    || CountryCode == CountryCode.CZ
                    || CountryCode == CountryCode.SK)
                {
                    if (!IsSnowLoadInExtendedInput)
                    {
                        // Any one of the three drift flags is enough; they are the same flags
                        // RebuildSnowLoadCases uses as hasDrift for Permanent, Accidental_1 and
                        // Accidental_2.
                        if (IsPermanent_Accidental || IsPermanentWithAccidental_1_1 || IsPermanentWithAccidental_1_2)
                        {
                            return Visibility.Visible;
                        }
                    }
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// With btmOrLeft true, idShadow is returned unchanged and combinationCrit is not read;
        /// otherwise the result is one less than its Id, e.g. Id 3 gives 2, so combinationCrit must
        /// be non-null in that case.
        /// </summary>
        private static int ResolveCombinationIndex(int idShadow, CombinationCritical combinationCrit, bool btmOrLeft)
        {
            if (btmOrLeft)
            {
                return idShadow;
            }
            else
            {
                return combinationCrit.Id - 1;
            }
        }

        private void RebuildSnowLoadCases()
        {
            SnowDrawingState state = new SnowDrawingState();
            state.Owner = this;
            // Without the load view model nothing is rebuilt and Scene2DSnow keeps its previous
            // value.
            if (LoadViewModel == null) return;
            state.Drifts = null;
            state.PropertyName = string.Empty;
            state.MinimumValue = 0.0;
            bool hasDrift = false;
            Action<double> loadIntervalCallback = null;
            // Each case picks the drift object, the base load and the name of its source property,
            // the drift flag and the callback for the flat part; nameof(LoadViewModel.SnowLoad)
            // yields just "SnowLoad". A selection outside these three leaves Drifts null, hasDrift
            // false, no callback and a base of 0, giving one flat zero load.
            switch (SnowCombiDrawing)
            {
                case SnowCombiDrawing.Permanent:
                    {
                        state.Drifts = SnowDrifts;
                        state.PropertyName = nameof(LoadViewModel.SnowLoad);
                        hasDrift = IsPermanent_Accidental;
                        state.MinimumValue = LoadViewModel.SnowLoad;
                        loadIntervalCallback = state.ApplyWindwardSnowLoad;

                        break;
                    }
                case SnowCombiDrawing.Accidental_1:
                    {
                        state.Drifts = SnowCombiDrawing_SnowDriftDistRight;
                        state.PropertyName = nameof(AccidentalSnowLoad_1);
                        state.MinimumValue = AccidentalSnowLoad_1;
                        hasDrift = IsPermanentWithAccidental_1_1;
                        loadIntervalCallback = state.ApplyLeewardSnowLoad;

                        break;
                    }
                case SnowCombiDrawing.Accidental_2:
                    {
                        state.Drifts = SnowCombiDrawing_SnowDriftDistLeftDrawing_Acc2;
                        state.PropertyName = nameof(AccidentalSnowLoad_2);
                        state.MinimumValue = AccidentalSnowLoad_2;
                        hasDrift = IsPermanentWithAccidental_1_2;
                        loadIntervalCallback = state.ApplyRoofSnowLoad;

                        break;
                    }
            }

            List<PurlinSceneBuilder.LineLoadData> loads = new List<PurlinSceneBuilder.LineLoadData>();
            double remainingLength = BeamLength;
            // With a drift the beam splits into a sloped segment from Drifts.Value down to the
            // base value, then a flat base segment for the rest. With the defaults, BeamLength 6
            // and drift length 4 give a drift segment of 4 and a flat segment of 2.
            if (hasDrift)
            {
                double driftLength = state.Drifts.Length;
                // A drift longer than the beam is cut to BeamLength, and its end value is
                // recomputed with MathHelper.Interpolate from the drift peak at 0 and the base
                // value at the full drift length, taken at the cut length. A drift of 4 on a beam
                // of 3 therefore leaves a flat segment of length 0.
                if (state.Drifts.Length > BeamLength)
                {
                    driftLength = BeamLength;
                    state.MinimumValue = MathHelper.Interpolate(0.0, state.Drifts.Value, state.Drifts.Length, state.MinimumValue, driftLength);
                }
                remainingLength -= driftLength;
                // The drift segment carries handlers for editing its peak value and its length,
                // and it is the only segment with Dimension set.
                loads.Add(new PurlinSceneBuilder.LineLoadData
                {
                    ValueBeg = state.Drifts.Value,
                    ValueEnd = state.MinimumValue,
                    Handler = state.SetDriftValue,
                    Length = driftLength,
                    HandlerLength = state.SetDriftLength,
                    Dimension = true
                });
                loads.Add(new PurlinSceneBuilder.LineLoadData
                {
                    ValueBeg = state.MinimumValue,
                    ValueEnd = state.MinimumValue,
                    Handler = loadIntervalCallback,
                    Length = remainingLength,
                    Dimension = false
                });
            }
            else
            {
                // Without a drift, one flat segment covers the whole beam at the base value.
                loads.Add(new PurlinSceneBuilder.LineLoadData
                {
                    ValueBeg = state.MinimumValue,
                    ValueEnd = state.MinimumValue,
                    Handler = loadIntervalCallback,
                    Length = BeamLength
                });
            }

            // Assigning through the setter sends the cloned notification unless the new scene
            // equals the current one; the explicit raise afterwards fires in either case.
            Scene2DSnow = PurlinSceneBuilder.CreateSnowLoadScene(ViewState.Snow, TalvedexSystem.Quatro, BeamLength, BeamLength, state.SetDriftOffset, loads, false, false, 0.0, true, 1.0);
            RaisePropertiesChanged(nameof(Scene2DSnow));
        }
    }
}
