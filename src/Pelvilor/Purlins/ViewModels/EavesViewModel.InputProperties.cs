/*
 * Exposes the eaves purlin inputs as bindable properties on this partial view model. Every setter
 * returns early on an equal value and otherwise passes the property name with the old and new
 * value to Notify. Several setters also read a derived visibility property before and after
 * changing their field, so the view receives a paired notification for that dependent as well.
 * Snow data is created lazily from country defaults on first read. Country code and a shared data
 * store decide whether fire resistance input is shown, and Close writes the model back to the
 * linked project item before tearing down the property binder.
 */
using CI.Common;
using Prism.Commands;
using Prism.Events;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.Resources.Properties;
using Syncfusion.XlsIO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common.Tabs;
using Unity;

namespace Pelvilor.Purlins.ViewModels
{
    public partial class EavesViewModel : ModuleViewModel<EavesData>, INotifyDataErrorInfo, ITabEventHandler
    {
        /// <summary>
        /// Gets/sets model for combinations and loadcases
        /// </summary>
        public CombinationsAndLoadCases CombinationsAndLoadCases
        {
            get { return combinationsAndLoadCases; }
            set
            {
                // Uses static object.Equals, so assigning the same instance, an instance that
                // reports equality, or null over null skips the update and raises no notification.
                if (Equals(combinationsAndLoadCases, value))
                {
                    return;
                }

                var oldValue = combinationsAndLoadCases;
                combinationsAndLoadCases = value;
                // Notify is called twice for this property: first with the old and new instance,
                // then with the name alone.
                this.Notify(nameof(CombinationsAndLoadCases), oldValue, combinationsAndLoadCases);

                this.Notify(nameof(CombinationsAndLoadCases));
            }
        }

        /// <summary>
        /// Gets/sets model for general data
        /// </summary>
        public EavesCalculationSettings EavesCalculationSettings
        {
            get { return calculationSettings; }
            set
            {
                if (Equals(calculationSettings, value))
                {
                    return;
                }

                var oldValue = calculationSettings;
                calculationSettings = value;
                this.Notify(nameof(EavesCalculationSettings), oldValue, calculationSettings);
            }
        }

        /// <summary>
        /// A new list is built on every read, so callers get a fresh set of ListItemData objects
        /// each time rather than a shared cached list.
        /// </summary>
        public List<ListItemData> WallCladdingItems
        {
            get
            {
                var items = new List<ListItemData>();

                // The entry whose value is WallCladdingType.Girt is offered only while the current
                // WallCladdingType is not No. For example, with No selected the list holds just
                // the SelfBearing and Suspended_on_heavy_rail entries, and otherwise it holds
                // three.
                if (WallCladdingType != WallCladdingType.No)
                {
                    items.Add(new ListItemData()
                    {
                        DisplayValue = Resources.Properties.Resources.EB_WallCladdingNo,
                        ToolTip = Resources.Properties.Resources.EB_WallCladdingNoTT,
                        Value = WallCladdingType.Girt
                    });
                }

                items.Add(new ListItemData()
                {
                    DisplayValue = Resources.Properties.Resources.EB_WallCladdingSelfBearing,
                    ToolTip = Resources.Properties.Resources.EB_WallCladdingSelfBearingTT,
                    Value = WallCladdingType.SelfBearing
                });

                items.Add(new ListItemData()
                {
                    DisplayValue = Resources.Properties.Resources.EB_WallCladdingSuspended,
                    ToolTip = Resources.Properties.Resources.EB_WallCladdingSuspendedTT,
                    Value = WallCladdingType.Suspended_on_heavy_rail
                });

                return items;
            }
        }

        /// <summary>
        /// Reads and writes the eavesDepthValue field. Because NaN never equals itself in a double
        /// comparison, assigning NaN always passes the guard and notifies, even when the field
        /// already holds NaN.
        /// </summary>
        public double WallHeight
        {
            get { return eavesDepthValue; }
            set
            {
                if (eavesDepthValue == value)
                {
                    return;
                }

                var oldValue = eavesDepthValue;
                eavesDepthValue = value;
                this.Notify(nameof(WallHeight), oldValue, eavesDepthValue);
            }
        }

        /// <summary>
        /// Backed by the ceilingHeight field, with the same early return when the value is
        /// unchanged.
        /// </summary>
        public double WallLoadingHeight
        {
            get { return ceilingHeight; }
            set
            {
                if (ceilingHeight == value)
                {
                    return;
                }

                var oldValue = ceilingHeight;
                ceilingHeight = value;
                this.Notify(nameof(WallLoadingHeight), oldValue, ceilingHeight);
            }
        }

        /// <summary>
        /// Backed by the roofPanelData field.
        /// </summary>
        public SandwichPanelData SandwichPanelDataPUR
        {
            get { return roofPanelData; }
            set
            {
                if (Equals(roofPanelData, value))
                {
                    return;
                }

                var oldValue = roofPanelData;
                roofPanelData = value;
                this.Notify(nameof(SandwichPanelDataPUR), oldValue, roofPanelData);
            }
        }

        /// <summary>
        /// Backed by the sandwichPanelDataMw field.
        /// </summary>
        public SandwichPanelData SandwichPanelDataMW
        {
            get { return sandwichPanelDataMw; }
            set
            {
                if (Equals(sandwichPanelDataMw, value))
                {
                    return;
                }

                var oldValue = sandwichPanelDataMw;
                sandwichPanelDataMw = value;
                this.Notify(nameof(SandwichPanelDataMW), oldValue, sandwichPanelDataMw);
            }
        }

        public FireResistanceData FireResistanceData
        {
            get { return fireResistanceData; }
            set
            {
                if (Equals(fireResistanceData, value))
                {
                    return;
                }

                var oldValue = fireResistanceData;
                // FireResistanceVisible is read before and after the field changes, so Notify
                // receives the old and new visibility alongside the FireResistanceData change.
                var oldVisibility = FireResistanceVisible;

                fireResistanceData = value;
                this.Notify(nameof(FireResistanceData), oldValue, fireResistanceData);

                var newVisibility = FireResistanceVisible;
                this.Notify(nameof(FireResistanceVisible), oldVisibility, newVisibility);
            }
        }

        public SnowLoad SnowData
        {
            get
            {
                // The getter has a side effect: the first read with no stored value creates the
                // SnowLoad and fills it with defaults.
                if (snowLoad == null)
                {
                    // The provider is built from the CountryCode current at that read. Once
                    // snowLoad exists, a later country change does not rebuild it in this getter.
                    var snowService = new SnowRegionProvider(CountryCode);
                    snowLoad = new SnowLoad();
                    snowService.SetDefault(snowLoad);
                }

                return snowLoad;
            }
            set
            {
                if (Equals(snowLoad, value))
                {
                    return;
                }

                var oldValue = snowLoad;
                // Assigning null is accepted, and the next read of SnowData then builds a fresh
                // default instance.
                snowLoad = value;
                this.Notify(nameof(SnowData), oldValue, snowLoad);
            }
        }

        /// <summary>
        /// Indicates visibility of the second imposed load
        /// </summary>
        public bool IsVisisbleImposedLoad2
        {
            get
            {
                // True only for CountryCode.US; every other country hides the second imposed load.
                if (CountryCode == CountryCode.US)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsExtendedInput
        {
            get { return isExtendedInput; }
            set
            {
                if (isExtendedInput == value)
                {
                    return;
                }

                var oldValue = isExtendedInput;
                // The three derived visibilities are captured before isExtendedInput changes, so
                // each Notify below gets a true before-and-after pair.
                var oldVisibility = IsSnowDriftsVisibility;
                var oldAccidentalSnowVisibility = AccidentalSnowVisibility;
                var oldExtendedInputVisibility = ExtendedInputVisibility;

                isExtendedInput = value;

                // The after-values are read only once the field is updated. Reading them earlier
                // would report the old state twice.
                var newExtendedInputVisibility = ExtendedInputVisibility;
                this.Notify(nameof(ExtendedInputVisibility), oldExtendedInputVisibility, newExtendedInputVisibility);

                var newAccidentalSnowVisibility = AccidentalSnowVisibility;
                this.Notify(nameof(AccidentalSnowVisibility), oldAccidentalSnowVisibility, newAccidentalSnowVisibility);

                var newVisibility = IsSnowDriftsVisibility;
                this.Notify(nameof(IsSnowDriftsVisibility), oldVisibility, newVisibility);

                // IsExtendedInput itself is notified last, after all three dependent visibilities.
                this.Notify(nameof(IsExtendedInput), oldValue, isExtendedInput);
            }
        }

        /// <summary>
        /// Backed by the snowFactor field.
        /// </summary>
        public double SnowLoadAcc1
        {
            get { return snowFactor; }
            set
            {
                if (snowFactor == value)
                {
                    return;
                }

                var oldValue = snowFactor;
                snowFactor = value;
                this.Notify(nameof(SnowLoadAcc1), oldValue, snowFactor);
            }
        }

        /// <summary>
        /// Backed by the isDriftEnabled field.
        /// </summary>
        public bool IsSnowLoadAcc1
        {
            get { return isDriftEnabled; }
            set
            {
                if (isDriftEnabled == value)
                {
                    return;
                }

                var oldValue = isDriftEnabled;
                isDriftEnabled = value;
                this.Notify(nameof(IsSnowLoadAcc1), oldValue, isDriftEnabled);
            }
        }

        /// <summary>
        /// Backed by the driftHeight field.
        /// </summary>
        public double SnowLoadAcc2
        {
            get { return driftHeight; }
            set
            {
                if (driftHeight == value)
                {
                    return;
                }

                var oldValue = driftHeight;
                driftHeight = value;
                this.Notify(nameof(SnowLoadAcc2), oldValue, driftHeight);
            }
        }

        /// <summary>
        /// Backed by the isLeftDriftEnabled field.
        /// </summary>
        public bool IsSnowLoadAcc2
        {
            get { return isLeftDriftEnabled; }
            set
            {
                if (isLeftDriftEnabled == value)
                {
                    return;
                }

                var oldValue = isLeftDriftEnabled;
                isLeftDriftEnabled = value;
                this.Notify(nameof(IsSnowLoadAcc2), oldValue, isLeftDriftEnabled);
            }
        }

        /// <summary>
        /// Backed by isRightDriftEnabled. IsSnowDriftsVisibility is read around the change, so
        /// toggling this flag also notifies that derived visibility, before the flag's own
        /// notification.
        /// </summary>
        public bool IsSnowDrifts
        {
            get { return isRightDriftEnabled; }
            set
            {
                if (isRightDriftEnabled == value)
                {
                    return;
                }

                var oldValue = isRightDriftEnabled;
                var oldVisibility = IsSnowDriftsVisibility;

                isRightDriftEnabled = value;

                var newVisibility = IsSnowDriftsVisibility;
                this.Notify(nameof(IsSnowDriftsVisibility), oldVisibility, newVisibility);

                this.Notify(nameof(IsSnowDrifts), oldValue, isRightDriftEnabled);
            }
        }

        /// <summary>
        /// Backed by the leftSnowDrifts field.
        /// </summary>
        public SnowDrifts SnowDrifts
        {
            get { return leftSnowDrifts; }
            set
            {
                if (Equals(leftSnowDrifts, value))
                {
                    return;
                }

                var oldValue = leftSnowDrifts;
                leftSnowDrifts = value;
                this.Notify(nameof(SnowDrifts), oldValue, leftSnowDrifts);
            }
        }

        /// <summary>
        /// Backed by isLeftDriftVisible, and it follows the same visibility-then-flag notification
        /// order as IsSnowDrifts.
        /// </summary>
        public bool IsSnowDriftsAcc1
        {
            get { return isLeftDriftVisible; }
            set
            {
                if (isLeftDriftVisible == value)
                {
                    return;
                }

                var oldValue = isLeftDriftVisible;
                var oldVisibility = IsSnowDriftsVisibility;

                isLeftDriftVisible = value;

                var newVisibility = IsSnowDriftsVisibility;
                this.Notify(nameof(IsSnowDriftsVisibility), oldVisibility, newVisibility);

                this.Notify(nameof(IsSnowDriftsAcc1), oldValue, isLeftDriftVisible);
            }
        }

        /// <summary>
        /// Backed by the rightSnowDrifts field.
        /// </summary>
        public SnowDrifts SnowDriftsAcc1
        {
            get { return rightSnowDrifts; }
            set
            {
                if (Equals(rightSnowDrifts, value))
                {
                    return;
                }

                var oldValue = rightSnowDrifts;
                rightSnowDrifts = value;
                this.Notify(nameof(SnowDriftsAcc1), oldValue, rightSnowDrifts);
            }
        }

        /// <summary>
        /// Backed by isRightDriftVisible, and it follows the same visibility-then-flag notification
        /// order as IsSnowDrifts.
        /// </summary>
        public bool IsSnowDriftsAcc2
        {
            get { return isRightDriftVisible; }
            set
            {
                if(isRightDriftVisible == value)
                {
                    return;
                }

                var oldValue = isRightDriftVisible;
                var oldVisibility = IsSnowDriftsVisibility;

                isRightDriftVisible = value;

                var newVisibility = IsSnowDriftsVisibility;
                this.Notify(nameof(IsSnowDriftsVisibility), oldVisibility, newVisibility);

                this.Notify(nameof(IsSnowDriftsAcc2), oldValue, isRightDriftVisible);
            }
        }

        /// <summary>
        /// Backed by the centreSnowDrifts field.
        /// </summary>
        public SnowDrifts SnowDriftsAcc2
        {
            get { return centreSnowDrifts; }
            set
            {
                if (Equals(centreSnowDrifts, value))
                {
                    return;
                }

                var oldValue = centreSnowDrifts;
                centreSnowDrifts = value;
                this.Notify(nameof(SnowDriftsAcc2), oldValue, centreSnowDrifts);
            }
        }

        public Visibility FireResistanceVisible
        {
            get
            {
                // For At, CH, HU and US the section is collapsed regardless of what the shared
                // data store holds.
                if (CountryCode == CountryCode.At || CountryCode == CountryCode.CH || CountryCode == CountryCode.HU || CountryCode == CountryCode.US)
                {
                    return Visibility.Collapsed;
                }
                // For other countries, key 6 in the shared store decides visibility. A missing
                // entry gives Collapsed, a stored 0 or null gives Collapsed, and any other int
                // value, for example 1, gives Visible.
                if (SharedDataStore.Instance.Data.ContainsKey(6))
                {
                    SharedDataStore.Instance.Data.TryGetValue(6, out object visible);
                    if (visible == null || (int)visible == 0)
                    {
                        return Visibility.Collapsed;
                    }
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Title and Subtitle come from the resource strings for purlins and the eaves purlin tab.
        /// </summary>
        protected override string Subtitle => Pelvilor.Resources.Properties.Resources.TabTitle_EavesPurlin;

        protected override string Title => Pelvilor.Resources.Properties.Resources.Purlins;

        /// <summary>
        /// The category is the literal string "EavesViewModel" produced by nameof.
        /// </summary>
        protected override string EventCategory => nameof(EavesViewModel);

        public override void Close()
        {
            // Write-back and teardown happen only when linkData is set. Without it, Close goes
            // straight to base.Close.
            if (linkData != null)
            {
                // The model is stored on the project item before the event is published, so
                // anything handling the UpdateModel event that reads eavesBeamProjectItem finds
                // the current model.
                eavesBeamProjectItem.EavesBeam = GetModel();
                linkData.EventBus.Publish(new SideRailsEavesBeamDataEvent()
                {
                    Reason = SideRailsEavesBeamDataEvent.ReasonType.UpdateModel
                });
                // Tab deactivation runs before propertyBinder.Kill, while the binder is still
                // alive.
                OnTabDeactivated();
                propertyBinder.Kill();
            }

            // base.Close runs on both paths, after any write-back.
            base.Close();
        }

        /// <summary>
        /// Returns the same instance held by the CombinationsAndLoadCases property.
        /// </summary>
        public override CombinationsAndLoadCases GetCombinationData()
        {
            return CombinationsAndLoadCases;
        }
    }
}
