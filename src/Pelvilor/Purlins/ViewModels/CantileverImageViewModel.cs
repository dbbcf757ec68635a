/*
 * Computes the proportional column widths and visibilities for a picture of a cantilevered purlin:
 * the cantilever and span parts, plus the wind uplift, wind pressure and snow drift bands, each as
 * star widths out of TotalWidth. The widths come from a CantileverViewModel, which is followed
 * through Model or RegisterModel. Registration copies the lengths and lays out every band, then
 * subscribes to PropertyChanged so that ModelOnPropertyChanged redoes only the part a changed
 * property affects. The report path skips the model: SetSnowExtension stores the drift length, and
 * SetWindExtension then reads it. Every band width is a share of Lcant + Lspan, so those two must
 * be set before any layout call.
 */
using MyToolkit.Mvvm;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using CI;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// ViewModel class creating cantilvered images
    /// </summary>
    public partial class CantileverImageViewModel : ViewModelBase
    {
        #region Public properties, events

        /// <summary>
        /// Proportional grid length of cantilever part
        /// </summary>
        #pragma warning disable format
        public GridLength CantLength { get => cantLength; set { if (Equals(cantLength, value)) { return; }
            Set(() => CantLength, ref cantLength, value); RaisePropertyChanged(nameof(CantLength)); } }
        #pragma warning restore

        /// <summary>
        /// True if end-fixing is same as first/middle span
        /// </summary>
        #pragma warning disable format
        public bool IsHinge { get => isHinge; set { if (Equals(isHinge, value)) { return; }
            Set(() => IsHinge, ref isHinge, value); RaisePropertyChanged(nameof(IsHinge)); } }
        #pragma warning restore

        /// <summary>
        /// Length of cantilver part in mm
        /// </summary>
        #pragma warning disable format
        public double Lcant { get => _lCant; set { if (_lCant == value) { return; } _lCant = value;
            // Each accepted change recomputes CantLength and SpanLength through SetGridHeights.
            // The wind and snow bands are not touched here and keep the widths from their last
            // layout call.
            RaisePropertyChanged(nameof(Lcant)); SetGridHeights(); } }
        #pragma warning restore

        /// <summary>
        /// Length of other spans in mm
        /// </summary>
        #pragma warning disable format
        public double Lspan { get => _lSpan; set { if (_lSpan == value) { return; } _lSpan = value;
            // As with Lcant, the cantilever/span split is recomputed from the new sum.
            RaisePropertyChanged(nameof(Lspan)); SetGridHeights(); } }
        #pragma warning restore

        /// <summary>
        /// Proportional grid length of Snow-Accumulation part
        /// </summary>
        #pragma warning disable format
        public GridLength SnowAccuLength { get => snowAccuLength; set { if (Equals(snowAccuLength, value)) { return; }
            Set(() => SnowAccuLength, ref snowAccuLength, value); RaisePropertyChanged(nameof(SnowAccuLength)); } }
        #pragma warning restore

        /// <summary>
        /// Visibility of Snow-Accumulation part
        /// </summary>
        #pragma warning disable format
        public Visibility SnowAccuVisibility { get => snowAccuVisibility; set { if (Equals(snowAccuVisibility, value)) { return; }
            Set(() => SnowAccuVisibility, ref snowAccuVisibility, value); RaisePropertyChanged(nameof(SnowAccuVisibility)); } }
        #pragma warning restore

        /// <summary>
        /// Proportional grid length of Snow Load part
        /// </summary>
        #pragma warning disable format
        public GridLength SnowLength { get => snowLength; set { if (Equals(snowLength, value)) { return; }
            Set(() => SnowLength, ref snowLength, value); RaisePropertyChanged(nameof(SnowLength)); } }
        #pragma warning restore

        /// <summary>
        /// Visibility of Snow Load part
        /// </summary>
        #pragma warning disable format
        public Visibility SnowVisibility { get => snowVisibility; set { if (Equals(snowVisibility, value)) { return; }
            Set(() => SnowVisibility, ref snowVisibility, value); RaisePropertyChanged(nameof(SnowVisibility)); } }
        #pragma warning restore

        /// <summary>
        /// Proportional grid length of other span
        /// </summary>
        #pragma warning disable format
        public GridLength SpanLength { get => spanLength; set { if (Equals(spanLength, value)) { return; }
            Set(() => SpanLength, ref spanLength, value); RaisePropertyChanged(nameof(SpanLength)); } }
        #pragma warning restore

        /// <summary>
        /// Proportional grid length of Wind Downlaod end-part
        /// </summary>
        #pragma warning disable format
        public GridLength WindDownloadEndLength { get => windDownloadEndLength; set { if (Equals(windDownloadEndLength, value)) { return; }
            Set(() => WindDownloadEndLength, ref windDownloadEndLength, value); RaisePropertyChanged(nameof(WindDownloadEndLength)); } }
        #pragma warning restore

        /// <summary>
        /// Proportional grid length of Wind Downlaod part
        /// </summary>
        #pragma warning disable format
        public GridLength WindDownloadLength { get => windDownloadLength; set { if (Equals(windDownloadLength, value)) { return; }
            Set(() => WindDownloadLength, ref windDownloadLength, value); RaisePropertyChanged(nameof(WindDownloadLength)); } }
        #pragma warning restore

        /// <summary>
        /// Visibility of Wind Load part
        /// </summary>
        #pragma warning disable format
        public Visibility WindDownloadVisibility { get => windDownloadVisibility; set { if (Equals(windDownloadVisibility, value)) { return; }
            Set(() => WindDownloadVisibility, ref windDownloadVisibility, value); RaisePropertyChanged(nameof(WindDownloadVisibility)); } }
        #pragma warning restore

        /// <summary>
        /// Proportional grid length of Wind Uplift end-part
        /// </summary>
        #pragma warning disable format
        public GridLength WindUpliftEndLength { get => windUpliftEndLength; set { if (Equals(windUpliftEndLength, value)) { return; }
            Set(() => WindUpliftEndLength, ref windUpliftEndLength, value); RaisePropertyChanged(nameof(WindUpliftEndLength)); } }
        #pragma warning restore

        /// <summary>
        /// Proportional grid length of Wind Uplift part
        /// </summary>
        #pragma warning disable format
        public GridLength WindUpliftLength { get => windUpliftLength; set { if (Equals(windUpliftLength, value)) { return; }
            Set(() => WindUpliftLength, ref windUpliftLength, value); RaisePropertyChanged(nameof(WindUpliftLength)); } }
        #pragma warning restore

        /// <summary>
        /// Visibility of Wind Load part
        /// </summary>
        #pragma warning disable format
        public Visibility WindUpliftVisibility { get => windUpliftVisibility; set { if (Equals(windUpliftVisibility, value)) { return; }
            Set(() => WindUpliftVisibility, ref windUpliftVisibility, value); RaisePropertyChanged(nameof(WindUpliftVisibility)); } }
        #pragma warning restore

        /// <summary>
        /// Text content of SnowLoad Label
        /// </summary>
        public string SnowLoadText => Resources.Properties.Resources.ResourceManager.GetString(nameof(SnowLoadText), _culture);

        /// <summary>
        /// Text content of WindUplift Label
        /// </summary>
        public string WindUpliftText => Resources.Properties.Resources.ResourceManager.GetString(nameof(WindUpliftText), _culture);

        /// <summary>
        /// Text content of WindPressure Label
        /// </summary>
        public string WindPressureText => Resources.Properties.Resources.ResourceManager.GetString(nameof(WindPressureText), _culture);
        #endregion

        #region Private fields
        /// <summary>
        /// Culture used by the three label lookups. Until SetCulture runs it is null, and
        /// ResourceManager.GetString then uses the current UI culture.
        /// </summary>
        private CultureInfo _culture;
        /// <summary>
        /// Every star width below is a share of this 100. Each complementary pair of columns
        /// therefore adds up to 100 and reads as a percentage of Lcant + Lspan.
        /// </summary>
        private const double TotalWidth = 100.0; //total witdth of grid to fill including all painting
        private GridLength cantLength;
        private bool isHinge;
        private double _lCant;
        private double _lSpan;
        private CantileverViewModel _cantileverModel;
        private GridLength snowAccuLength;
        private Visibility snowAccuVisibility;
        private GridLength snowLength;
        private Visibility snowVisibility;
        private GridLength spanLength;
        private GridLength windDownloadEndLength;
        private GridLength windDownloadLength;
        private Visibility windDownloadVisibility;
        private GridLength windUpliftEndLength;
        private GridLength windUpliftLength;
        private Visibility windUpliftVisibility;
        #endregion

        /// <summary>
        /// Lcant is set while _lSpan is still 0, so SetGridHeights first gives CantLength 100 and
        /// SpanLength 0. After Lspan = 4 the split becomes 8 / 12 * 100 ≈ 66.67 and 33.33. The band
        /// widths here are only starting values until a model is registered.
        /// </summary>
        public CantileverImageViewModel()
        {
            Lcant = 8;
            Lspan = 4;
            WindUpliftLength = new GridLength(50, GridUnitType.Star);
            WindUpliftEndLength = new GridLength(50, GridUnitType.Star);
            SnowAccuLength = SnowLength = WindDownloadLength = WindDownloadEndLength = new GridLength(50, GridUnitType.Star);
            IsHinge = true;
        }

        /// <summary>
        /// The screen's view model the picture follows; the image view hands it on here.
        /// </summary>
        public CantileverViewModel Model
        {
            get => _cantileverModel;
            set
            {
                // A null value is ignored, so the current model stays in place. A non-null one
                // goes through RegisterModel, which stores it and subscribes to it.
                if (value != null)
                    RegisterModel(value);
            }
        }

        public bool IsSameSpan { get; set; }

        /// <summary>
        /// Snow drift length stored by SetSnowExtension and read only by SetWindExtension.
        /// SetSnowExtension therefore has to run first for the report picture to include the drift;
        /// 0 means no drift.
        /// </summary>
        private double snowExtensionLength;

        /// <summary>
        /// The report's picture: the snow drift's length, drawn by SetWindExtension's span layout.
        /// </summary>
        internal void SetSnowExtension(bool isSnowExtended, double snowAccuLength)
        {
            snowExtensionLength = isSnowExtended ? snowAccuLength : 0;
        }

        /// <summary>
        /// The report's picture: the uplift end over the whole beam and the pressure end with the
        /// snow drift over the span, as RegisterModel lays them out for the screen.
        /// </summary>
        internal void SetWindExtension(bool isWindExtended, double windUpliftEndLength, double windPressureEndLength)
        {
            UpdateLeftPanelLayout(isWindExtended, windUpliftEndLength);
            // Uses the stored snowExtensionLength. The snow band also stays collapsed when
            // isWindExtended is false, because UpdateSpanLayout tests that same flag for both
            // bands.
            UpdateSpanLayout(isWindExtended, windPressureEndLength, snowExtensionLength);
        }

        public void RegisterModel(CantileverViewModel model)
        {
            // Stored so that ModelOnPropertyChanged can read the current values when a
            // notification arrives.
            _cantileverModel = model;
            // Lcant and Lspan are copied before the layouts because both band calculations divide
            // by their sum.
            Lcant = model.Lcant;
            Lspan = model.Lspan;
            // Only the butt-jointed system counts as a hinge; every other value gives false.
            IsHinge = (model.PurlinSystem == TalvedexSystem.Butt);
            UpdateLeftPanelLayout(model.IsWindExtended, model.WindUpliftEndLength);
            UpdateSpanLayout(model.IsWindExtended, model.WindPressureEndLength, model.SnowAccuLength);
            ApplyCountryVisibility(model.CountryCode);

            // Subscribed last, after the picture matches the model, so later changes on the model
            // keep it in step.
            model.PropertyChanged += ModelOnPropertyChanged;
        }

        internal void UpdateLeftPanelLayout(bool hasUplift, double uplift)
        {
            // The uplift band is hidden when the flag is off or Extension.IsZero accepts the
            // length as zero. The main column then takes all 100 stars and the end column gets 0,
            // so no space is reserved for it.
            if (!hasUplift || Extension.IsZero(uplift))
            {
                WindUpliftVisibility = Visibility.Collapsed;
                WindUpliftLength = new GridLength(TotalWidth, GridUnitType.Star); //full width of grid is wind/snow
                WindUpliftEndLength = new GridLength(0, GridUnitType.Star);
                return;
            }

            #pragma warning disable format
            // Example: uplift 1.2 with Lcant 8 and Lspan 4 gives 1.2 / 12 * 100 = 10, so the end
            // column gets 10 stars and the main column the remaining 90. A zero sum would give a
            // non-finite width.
            var widthPercentage = (uplift / (Lcant + Lspan)) * TotalWidth;
            WindUpliftEndLength = new GridLength(widthPercentage, GridUnitType.Star);
            WindUpliftLength = new GridLength(TotalWidth - WindUpliftEndLength.Value, GridUnitType.Star);
            #pragma warning restore
            WindUpliftVisibility = Visibility.Visible;
        }

        internal void UpdateSpanLayout(bool hasDownload, double wind, double snow)
        {
            // The pressure band follows the same rule as the uplift band, with the same full-width
            // fallback when hidden.
            if (!hasDownload || Extension.IsZero(wind))
            {
                WindDownloadVisibility = Visibility.Collapsed;
                WindDownloadLength = new GridLength(TotalWidth, GridUnitType.Star); //full width of grid is wind/snow
                WindDownloadEndLength = new GridLength(0, GridUnitType.Star);
            }
            else
            {
#pragma warning disable format
                // Example: a pressure end of 2.4 over Lcant + Lspan = 12 gives 20 stars for the
                // end column and 80 for the rest.
                var widthPercentage = (wind / (Lcant + Lspan)) * TotalWidth;
                WindDownloadEndLength = new GridLength(widthPercentage, GridUnitType.Star);
                WindDownloadLength = new GridLength(TotalWidth - WindDownloadEndLength.Value, GridUnitType.Star);
#pragma warning restore
                WindDownloadVisibility = Visibility.Visible;
            }

            // The snow band depends on hasDownload as well as its own length. With the wind flag
            // off, the drift is not shown even for a non-zero snow length. When hidden,
            // SnowAccuLength takes all 100 stars and SnowLength 0.
            if (!hasDownload || Extension.IsZero(snow))
            {
                SnowVisibility = Visibility.Collapsed;
                SnowAccuLength = new GridLength(TotalWidth, GridUnitType.Star);
                SnowLength = new GridLength(0, GridUnitType.Star);
            }
            else
            {
#pragma warning disable format
                // Example: a snow length of 3 over 12 gives 25, so SnowLength gets 25 stars and
                // SnowAccuLength the remaining 75.
                var widthPercentage = (snow / (Lcant + Lspan)) * TotalWidth;
                SnowLength = new GridLength(widthPercentage, GridUnitType.Star);
                SnowAccuLength = new GridLength(TotalWidth - SnowLength.Value, GridUnitType.Star);
#pragma warning restore
                SnowVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Redoes only the part that depends on the changed property and ignores any name not
        /// listed. An empty property name, the usual signal that all properties changed, refreshes
        /// the lengths, both layouts and the hinge flag.
        /// </summary>
        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(CantileverViewModel.Lcant))
            {
                Lcant = _cantileverModel.Lcant;
            }
            else if (args.PropertyName == nameof(CantileverViewModel.Lspan))
            {
                Lspan = _cantileverModel.Lspan;
            }
            else if (args.PropertyName == nameof(CantileverViewModel.IsWindExtended) || args.PropertyName == nameof(CantileverViewModel.WindUpliftEndLength))
            {
                // The flag and the uplift end length both feed the left panel, so a change to
                // either redraws it.
                UpdateLeftPanelLayout(_cantileverModel.IsWindExtended, _cantileverModel.WindUpliftEndLength);
            }
            else if (args.PropertyName == nameof(CantileverViewModel.WindPressureEndLength) || args.PropertyName == nameof(CantileverViewModel.SnowAccuLength))
            {
                // A change to either input lays out the pressure and snow bands together, since
                // both are computed in one UpdateSpanLayout call.
                UpdateSpanLayout(_cantileverModel.IsWindExtended, _cantileverModel.WindPressureEndLength, _cantileverModel.SnowAccuLength);
            }
            else if (args.PropertyName == nameof(CantileverViewModel.PurlinSystem))
            {
                // Same rule as in RegisterModel: only the butt-jointed system gives a hinge.
                IsHinge = (_cantileverModel.PurlinSystem == TalvedexSystem.Butt);
            }
            else if(args.PropertyName == nameof(_cantileverModel.CountryCode))
            {
                // Only the snow-accumulation visibility depends on the country code.
                ApplyCountryVisibility(_cantileverModel.CountryCode);
            }
            else if (args.PropertyName == string.Empty)
            {
                //all properties changed (also use at registration)
                Lcant = _cantileverModel.Lcant;
                // Lcant and Lspan are refreshed before the layouts so the band percentages use the
                // new sum.
                Lspan = _cantileverModel.Lspan;
                UpdateLeftPanelLayout(_cantileverModel.IsWindExtended, _cantileverModel.WindUpliftEndLength);
                UpdateSpanLayout(_cantileverModel.IsWindExtended, _cantileverModel.WindPressureEndLength, _cantileverModel.SnowAccuLength);
                IsHinge = (_cantileverModel.PurlinSystem == TalvedexSystem.Butt);
            }
        }

        /// <summary>
        /// Splits the 100 stars between cantilever and span by length. Lcant 8 and Lspan 4 give
        /// CantLength ≈ 66.67 and SpanLength ≈ 33.33. SpanLength is taken as the remainder, so the
        /// two always sum to 100.
        /// </summary>
        private void SetGridHeights()
        {
            CantLength = new GridLength(_lCant / (_lCant + _lSpan) * TotalWidth, GridUnitType.Star);
            SpanLength = new GridLength(TotalWidth - CantLength.Value, GridUnitType.Star);
        }

        /// <summary>
        /// Only stores the culture and raises no change notification. The label texts read it each
        /// time they are read, so bound labels show the new language when they next read the
        /// property.
        /// </summary>
        internal void SetCulture(CultureInfo culture)
        {
            _culture = culture;
        }

        internal void ApplyCountryVisibility(CountryCode value)
        {
            // Only CountryCode.DK hides the snow-accumulation part; every other code shows it.
            SnowAccuVisibility = (value == CountryCode.DK) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
