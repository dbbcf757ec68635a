/*
 * Holds the drawing surfaces and one caption that the wind load view binds to, plus the
 * country-dependent setup, help topic and recalculation entry of this view model. Every Canvas
 * property follows one shape: the getter returns a backing field, and the setter returns early
 * when the new value equals the stored one. Otherwise the setter passes the field to Set by ref
 * and then raises a change notification under the property's own name. InitializeViewModel writes
 * profile sizes onto Module by country, and Calculate only delegates to RefreshZoneSelection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.CalcController;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadViewModel : ModuleViewModel<WindLoad>, IDialogWindowViewModel
    {
        /// <summary>
        /// All the Canvas setters below share one contract. Assigning the instance already held
        /// does nothing, so no notification fires. Assigning a different instance, or null after a
        /// canvas, replaces the field and notifies.
        /// </summary>
        public Canvas CanvasModelWallCpi
        {
            get { return canvasModelWallCpi; }
            set
            {
                // This is the static object.Equals, so two nulls count as equal and return early.
                // Canvas is a DependencyObject, which compares by reference, so a freshly built
                // canvas with identical content still counts as a change and notifies.
                if (Equals(canvasModelWallCpi, value))
                    return;

                // Set gets the field by ref so it can write the new value. The explicit
                // notification comes after it, so handlers run only once the call to Set has
                // returned.
                this.Set(nameof(CanvasModelWallCpi), ref canvasModelWallCpi, value);
                this.NotifyPropertyChanged(nameof(CanvasModelWallCpi));
            }
        }

        /// <summary>
        /// Same contract as CanvasModelWallCpi, with its own field, so the rotated and unrotated
        /// canvases are replaced and notified independently.
        /// </summary>
        public Canvas CanvasModelRotateWallCpi
        {
            get { return canvasModelRotateWallCpi; }
            set
            {
                if (Equals(canvasModelRotateWallCpi, value))
                    return;

                this.Set(nameof(CanvasModelRotateWallCpi), ref canvasModelRotateWallCpi, value);
                this.NotifyPropertyChanged(nameof(CanvasModelRotateWallCpi));
            }
        }

        public Canvas CanvasModelWallW10
        {
            get { return canvasModelWallW10; }
            set
            {
                if (Equals(canvasModelWallW10, value))
                    return;

                this.Set(nameof(CanvasModelWallW10), ref canvasModelWallW10, value);
                this.NotifyPropertyChanged(nameof(CanvasModelWallW10));
            }
        }

        public Canvas CanvasModelWallRotateW10
        {
            get { return canvasModelWallRotateW10; }
            set
            {
                if (Equals(canvasModelWallRotateW10, value))
                    return;

                this.Set(nameof(CanvasModelWallRotateW10), ref canvasModelWallRotateW10, value);
                this.NotifyPropertyChanged(nameof(CanvasModelWallRotateW10));
            }
        }

        /// <summary>
        /// Paired with CanvasRoofSmallModelWithDimensionTitle below. Nothing in either setter ties
        /// the two together, so each is assigned and notified on its own.
        /// </summary>
        public Canvas CanvasRoofSmallModelWithDimension
        {
            get { return canvasRoofSmallModelWithDimension; }
            set
            {
                if (Equals(canvasRoofSmallModelWithDimension, value))
                    return;

                this.Set(nameof(CanvasRoofSmallModelWithDimension), ref canvasRoofSmallModelWithDimension, value);
                this.NotifyPropertyChanged(nameof(CanvasRoofSmallModelWithDimension));
            }
        }

        public String CanvasRoofSmallModelWithDimensionTitle
        {
            get { return canvasRoofSmallModelWithDimensionTitle; }
            set
            {
                // The comparison is ordinal: null equals null, but a caption that differs only in
                // case, such as "Roof" versus "roof", counts as a change and notifies.
                if (String.Equals(canvasRoofSmallModelWithDimensionTitle, value, StringComparison.Ordinal))
                    return;

                this.Set(nameof(CanvasRoofSmallModelWithDimensionTitle), ref canvasRoofSmallModelWithDimensionTitle, value);
                this.NotifyPropertyChanged(nameof(CanvasRoofSmallModelWithDimensionTitle));
            }
        }

        public Canvas CanvasRoofFloorplan
        {
            get { return canvasRoofFloorplan; }
            set
            {
                if (Equals(canvasRoofFloorplan, value))
                    return;

                this.Set(nameof(CanvasRoofFloorplan), ref canvasRoofFloorplan, value);
                this.NotifyPropertyChanged(nameof(CanvasRoofFloorplan));
            }
        }

        public Canvas CanvasRoofFloorplanRotate
        {
            get { return canvasRoofFloorplanRotate; }
            set
            {
                if (Equals(canvasRoofFloorplanRotate, value))
                    return;

                this.Set(nameof(CanvasRoofFloorplanRotate), ref canvasRoofFloorplanRotate, value);
                this.NotifyPropertyChanged(nameof(CanvasRoofFloorplanRotate));
            }
        }

        public Canvas CanvasGrutterOverHangFloorplan
        {
            get { return canvasGrutterOverHangFloorplan; }
            set
            {
                if (Equals(canvasGrutterOverHangFloorplan, value))
                    return;

                this.Set(nameof(CanvasGrutterOverHangFloorplan), ref canvasGrutterOverHangFloorplan, value);
                this.NotifyPropertyChanged(nameof(CanvasGrutterOverHangFloorplan));
            }
        }
        /// <summary>
        /// Back-side counterpart of CanvasGrutterOverHangFloorplan with a separate field, so
        /// replacing one floor plan never touches the other.
        /// </summary>
        public Canvas CanvasGrutterOverHangFloorplanBackSide
        {
            get { return canvasGrutterOverHangFloorplanBackSide; }
            set
            {
                if (Equals(canvasGrutterOverHangFloorplanBackSide, value))
                    return;

                this.Set(nameof(CanvasGrutterOverHangFloorplanBackSide), ref canvasGrutterOverHangFloorplanBackSide, value);
                this.NotifyPropertyChanged(nameof(CanvasGrutterOverHangFloorplanBackSide));
            }
        }


        public Canvas CanvasGrutterOverHang
        {
            get { return canvasGrutterOverHang; }
            set
            {
                if (Equals(canvasGrutterOverHang, value))
                    return;

                this.Set(nameof(CanvasGrutterOverHang), ref canvasGrutterOverHang, value);
                this.NotifyPropertyChanged(nameof(CanvasGrutterOverHang));
            }
        }

        public Canvas CanvasAtic
        {
            get { return canvasAtic; }
            set
            {
                if (Equals(canvasAtic, value))
                    return;

                this.Set(nameof(CanvasAtic), ref canvasAtic, value);
                this.NotifyPropertyChanged(nameof(CanvasAtic));
            }
        }

        /// <summary>
        /// CanvasAtic and CanvasSelectedAtic use separate fields, so assigning the selected canvas
        /// leaves CanvasAtic unchanged.
        /// </summary>
        public Canvas CanvasSelectedAtic
        {
            get { return canvasSelectedAtic; }
            set
            {
                if (Equals(canvasSelectedAtic, value))
                    return;

                this.Set(nameof(CanvasSelectedAtic), ref canvasSelectedAtic, value);
                this.NotifyPropertyChanged(nameof(CanvasSelectedAtic));
            }
        }

        public Canvas CanvasAticPlan
        {
            get { return canvasAticPlan; }
            set
            {
                if (Equals(canvasAticPlan, value))
                    return;

                this.Set(nameof(CanvasAticPlan), ref canvasAticPlan, value);
                this.NotifyPropertyChanged(nameof(CanvasAticPlan));
            }
        }

        public Canvas CanvasEvlatraLongitudinalPlan
        {
            get { return canvasEvlatraLongitudinalPlan; }
            set
            {
                if (Equals(canvasEvlatraLongitudinalPlan, value))
                    return;

                this.Set(nameof(CanvasEvlatraLongitudinalPlan), ref canvasEvlatraLongitudinalPlan, value);
                this.NotifyPropertyChanged(nameof(CanvasEvlatraLongitudinalPlan));
            }
        }

        public Canvas CanvasEvlatraZoneModel1
        {
            get { return canvasEvlatraZoneModel1; }
            set
            {
                if (Equals(canvasEvlatraZoneModel1, value))
                    return;

                this.Set(nameof(CanvasEvlatraZoneModel1), ref canvasEvlatraZoneModel1, value);
                this.NotifyPropertyChanged(nameof(CanvasEvlatraZoneModel1));
            }
        }

        public Canvas CanvasEvlatraCrossPlan
        {
            get { return canvasEvlatraCrossPlan; }
            set
            {
                if (Equals(canvasEvlatraCrossPlan, value))
                    return;

                this.Set(nameof(CanvasEvlatraCrossPlan), ref canvasEvlatraCrossPlan, value);
                this.NotifyPropertyChanged(nameof(CanvasEvlatraCrossPlan));
            }
        }

        public Canvas CanvasEvlatraZoneModel2
        {
            get { return canvasEvlatraZoneModel2; }
            set
            {
                if (Equals(canvasEvlatraZoneModel2, value))
                    return;

                this.Set(nameof(CanvasEvlatraZoneModel2), ref canvasEvlatraZoneModel2, value);
                this.NotifyPropertyChanged(nameof(CanvasEvlatraZoneModel2));
            }
        }

        /// <summary>
        /// Unlike its neighbours, this property reads and writes the field arrowCanvas rather than
        /// a field named after the property. Any code that assigns arrowCanvas directly changes
        /// what this property returns without raising its notification.
        /// </summary>
        public Canvas CanvasEvlatraWallLongitudinalPlan
        {
            get { return arrowCanvas; }
            set
            {
                if (Equals(arrowCanvas, value))
                    return;

                this.Set(nameof(CanvasEvlatraWallLongitudinalPlan), ref arrowCanvas, value);
                this.NotifyPropertyChanged(nameof(CanvasEvlatraWallLongitudinalPlan));
            }
        }

        public Canvas CanvasEvlatraWallZoneModel1
        {
            get { return canvasEvlatraWallZoneModel1; }
            set
            {
                if (Equals(canvasEvlatraWallZoneModel1, value))
                    return;

                this.Set(nameof(CanvasEvlatraWallZoneModel1), ref canvasEvlatraWallZoneModel1, value);
                this.NotifyPropertyChanged(nameof(CanvasEvlatraWallZoneModel1));
            }
        }

        public Canvas CanvasEvlatraWallCrossPlan
        {
            get { return canvasEvlatraWallCrossPlan; }
            set
            {
                if (Equals(canvasEvlatraWallCrossPlan, value))
                    return;

                this.Set(nameof(CanvasEvlatraWallCrossPlan), ref canvasEvlatraWallCrossPlan, value);
                this.NotifyPropertyChanged(nameof(CanvasEvlatraWallCrossPlan));
            }
        }

        public Canvas CanvasEvlatraWallZoneModel2
        {
            get { return canvasEvlatraWallZoneModel2; }
            set
            {
                if (Equals(canvasEvlatraWallZoneModel2, value))
                    return;

                this.Set(nameof(CanvasEvlatraWallZoneModel2), ref canvasEvlatraWallZoneModel2, value);
                this.NotifyPropertyChanged(nameof(CanvasEvlatraWallZoneModel2));
            }
        }

        /// <summary>
        /// Collapsed only when CountryCode is US; every other value, Unspecified included, shows
        /// the command. The value is computed on each read and raises no notification of its own,
        /// so a binding sees a changed CountryCode only when something notifies for this name.
        /// </summary>
        public Visibility VisibilityWindMapCommand => CountryCode == CountryCode.US ? Visibility.Collapsed : Visibility.Visible;
        
        /// <summary>
        /// The ctx argument is not read. The help topic is set through the TabPageContext property
        /// instead, so that property has to be non-null when this override runs.
        /// </summary>
        protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
        {
            TabPageContext.HelpTopic = Strings.HelpWindMain;
        }

        /// <summary>
        /// Branches on the countryCode argument, not on the CountryCode property read by
        /// VisibilityWindMapCommand. Only the listed cases change Module; any other code falls out
        /// of the switch and leaves ProfileHeight and ProfileWidth as they were.
        /// </summary>
        public override void InitializeViewModel(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.De:
                    // Only this branch sets ProfileHeight, and the other branches change width
                    // alone. For example, calling with De and then with Cz leaves height 150 and
                    // width 24.
                    Module.ProfileHeight = 150;
                    Module.ProfileWidth = 22;
                    break;
                case CountryCode.US:
                // US and Unspecified share one branch, so both end with ProfileWidth 25 and an
                // untouched ProfileHeight.
                case CountryCode.Unspecified:
                    Module.ProfileWidth = 25;
                    break;
                case CountryCode.Cz:
                    Module.ProfileWidth = 24;
                    break;
            }
        }

        /// <summary>
        /// Performs no load computation itself. It only refreshes the zone selection, so any change
        /// in results after Calculate comes entirely from RefreshZoneSelection.
        /// </summary>
        public void Calculate()
        {
            RefreshZoneSelection();
        }
    }
}
