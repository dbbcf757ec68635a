/*
 * View model for a dialog that edits sandwich panel and bolt parameters. OnOpen copies a
 * SandwichPanelData from the dialog argument into the bindable properties, and GetResult copies
 * the edited values into a new SandwichPanelData. Some properties carry range attributes; two of
 * these ranges come from private methods that depend on other properties or on the "talvedex"
 * command line option. Errors reported by the Validator drive HasErrors and are forwarded through
 * ErrorsChanged. The static GetDefault supplies starting data, and a fixed explanatory drawing is
 * built once into Scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Prism.Mvvm;
using Pelvilor.Common.Scene;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.SandwichPanel
{
    public class SandwichPanelViewModel : BindableBase, IDialogWindowViewModel, INotifyDataErrorInfo
    {
        /// <summary>
        /// Holds the error state behind GetErrors and HasErrors. It is created with this instance
        /// in the constructor.
        /// </summary>
        private readonly Validator _validator;
        private double _DiameterOfBoltsd1;
        private double _DiameterOfBoltsds;
        private double _DistanceOfBoltsCk1;
        private double _DistanceOfBoltsCk2;
        private double _Ecc;
        private double _Ect;
        private bool _UserSParam;
        private bool _HasErrors;
        private int _NumberOfBolts;
        private StabilityRestriction _Restriction;
        private double _TensileStrenghtOfInternalfaceSheet;
        private double _ThicknessOfPanel;
        private double _ThicknessOfPlate;
        private bool _WaveMore30;
        private double _WidthOfpanel;

        /// <summary>
        /// The error handler is attached right after the validator is created, and Scene is drawn
        /// here once and never redrawn.
        /// </summary>
        public SandwichPanelViewModel()
        {
            _validator = new Validator(this);
            _validator.ErrorsChanged += OnErrorsChanged;
            Scene = DrawSandwitchPicture();
        }

        /// <summary>
        /// Raised from OnErrorsChanged with the property name the validator reported, as
        /// INotifyDataErrorInfo expects.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public double DiameterOfBoltsd1
        {
            get => _DiameterOfBoltsd1;
            set
            {
                // Every setter in this class returns early on an equal value, with doubles
                // compared exactly. Assigning an unchanged value, as OnOpen may, therefore raises
                // no notification.
                if (_DiameterOfBoltsd1 == value)
                {
                    return;
                }

                _DiameterOfBoltsd1 = value;
                OnPropertyChanged(nameof(DiameterOfBoltsd1));
            }
        }

        public double DiameterOfBoltsds
        {
            get => _DiameterOfBoltsds;
            set
            {
                if (_DiameterOfBoltsds == value)
                {
                    return;
                }

                _DiameterOfBoltsds = value;
                OnPropertyChanged(nameof(DiameterOfBoltsds));
            }
        }

        /// <summary>
        /// Constant labels that the drawing shows as dimension texts through one-time bindings.
        /// </summary>
        public string DimensionBoltsCk1 => "Ck1";

        public string DimensionBoltsCk2 => "Ck2";

        public string DimensionPanelWidth => "B";

        /// <summary>
        /// The range is not fixed: GetDistanceOfBoltsCk1 derives it from NumberOfBolts and
        /// DistanceOfBoltsCk2.
        /// </summary>
        [ValidateDelegateMinMax(nameof(GetDistanceOfBoltsCk1), 0.00001)]
        public double DistanceOfBoltsCk1
        {
            get => _DistanceOfBoltsCk1;
            set
            {
                if (_DistanceOfBoltsCk1 == value)
                {
                    return;
                }

                _DistanceOfBoltsCk1 = value;
                OnPropertyChanged(nameof(DistanceOfBoltsCk1));
            }
        }

        /// <summary>
        /// Fixed range of 0 to 0.6.
        /// </summary>
        [ValidateMinMax(0, 0.6)]
        public double DistanceOfBoltsCk2
        {
            get => _DistanceOfBoltsCk2;
            set
            {
                if (_DistanceOfBoltsCk2 == value)
                {
                    return;
                }

                _DistanceOfBoltsCk2 = value;
                OnPropertyChanged(nameof(DistanceOfBoltsCk2));
            }
        }

        public double Ecc
        {
            get => _Ecc;
            set
            {
                if (_Ecc == value)
                {
                    return;
                }

                _Ecc = value;
                OnPropertyChanged(nameof(Ecc));
            }
        }

        public double Ect
        {
            get => _Ect;
            set
            {
                if (_Ect == value)
                {
                    return;
                }

                _Ect = value;
                OnPropertyChanged(nameof(Ect));
            }
        }

        public bool UserSParam
        {
            get => _UserSParam;
            set
            {
                if (_UserSParam == value)
                {
                    return;
                }

                _UserSParam = value;
                // UserSParamNumberOfBolts depends on this flag, so its change is announced as
                // well.
                OnPropertyChanged(nameof(UserSParamNumberOfBolts));
                OnPropertyChanged(nameof(UserSParam));
            }
        }

        public bool HasErrors
        {
            get => _HasErrors;
            // Only OnErrorsChanged sets this, from the validator's state.
            private set
            {
                if (_HasErrors == value)
                {
                    return;
                }

                _HasErrors = value;
                OnPropertyChanged(nameof(HasErrors));
            }
        }

        public int NumberOfBolts
        {
            get => _NumberOfBolts;
            set
            {
                if (_NumberOfBolts == value)
                {
                    return;
                }

                _NumberOfBolts = value;
                // A new bolt count can flip UserSParamNumberOfBolts, so bindings to it are
                // refreshed too.
                OnPropertyChanged(nameof(UserSParamNumberOfBolts));
                OnPropertyChanged(nameof(NumberOfBolts));
            }
        }

        public StabilityRestriction Restriction
        {
            get => _Restriction;
            set
            {
                if (_Restriction == value)
                {
                    return;
                }

                _Restriction = value;
                // Title depends on Restriction, so bindings to it are told to refresh.
                OnPropertyChanged(nameof(Title));
                OnPropertyChanged(nameof(Restriction));
            }
        }

        /// <summary>
        /// Get-only and assigned in the constructor, so one drawing serves the whole dialog.
        /// </summary>
        public Scene2D Scene { get; }

        /// <summary>
        /// True only when UserSParam is set and there are exactly 4 bolts. For example, 2 bolts
        /// give false whatever UserSParam is.
        /// </summary>
        public bool UserSParamNumberOfBolts => UserSParam && NumberOfBolts == 4;

        /// <summary>
        /// Range 2.8e8 to 9.9e10; GetDefault starts at the lower bound.
        /// </summary>
        [ValidateMinMax(28.0000000e7, 99.0000000e9)]
        public double TensileStrenghtOfInternalfaceSheet
        {
            get => _TensileStrenghtOfInternalfaceSheet;
            set
            {
                if (_TensileStrenghtOfInternalfaceSheet == value)
                {
                    return;
                }

                _TensileStrenghtOfInternalfaceSheet = value;
                OnPropertyChanged(nameof(TensileStrenghtOfInternalfaceSheet));
            }
        }

        public double ThicknessOfPanel
        {
            get => _ThicknessOfPanel;
            set
            {
                if (_ThicknessOfPanel == value)
                {
                    return;
                }

                _ThicknessOfPanel = value;
                OnPropertyChanged(nameof(ThicknessOfPanel));
            }
        }

        [ValidateDelegateMinMax(nameof(GetThicknessOfPlate), 0.00001)]
        public double ThicknessOfPlate
        {
            get => _ThicknessOfPlate;
            set
            {
                if (_ThicknessOfPlate == value)
                {
                    return;
                }

                _ThicknessOfPlate = value;
                OnPropertyChanged(nameof(ThicknessOfPlate));
            }
        }

        /// <summary>
        /// PanelsPUR_PIR selects the PIR/PUR title, and every other restriction gets the MW title.
        /// </summary>
        public string Title => Restriction == StabilityRestriction.PanelsPUR_PIR
            ? Pelvilor.Resources.Properties.Resources.SP_TitlePIR_PUR
            : Pelvilor.Resources.Properties.Resources.SP_TitleMW;

        public bool WaveMore30
        {
            get => _WaveMore30;
            set
            {
                if (_WaveMore30 == value)
                {
                    return;
                }

                _WaveMore30 = value;
                OnPropertyChanged(nameof(WaveMore30));
            }
        }

        public double WidthOfpanel
        {
            get => _WidthOfpanel;
            set
            {
                if (_WidthOfpanel == value)
                {
                    return;
                }

                _WidthOfpanel = value;
                OnPropertyChanged(nameof(WidthOfpanel));
            }
        }

        /// <summary>
        /// Builds starting data for a restriction. Only Ecc and Ect depend on it: 3.5e6 and 4.7e6
        /// for PanelsMW, and 2.8e6 and 3.3e6 for any other value.
        /// </summary>
        public static SandwichPanelData GetDefault(StabilityRestriction _restriction)
        {
            double ecc = 2.8e6;
            double ect = 3.3e6;
            if (_restriction == StabilityRestriction.PanelsMW)
            {
                ecc = 3.5e6;
                ect = 4.7e6;
            }

            // With 2 bolts, Ck1 starts at 0.6, the upper limit GetDistanceOfBoltsCk1 allows for
            // two bolts. The plate thickness of 0.0005 lies inside the narrower range
            // GetThicknessOfPlate uses without "talvedex".
            return new SandwichPanelData
            {
                Restriction = _restriction,
                Ecc = ecc,
                Ect = ect,
                WidthOfpanel = 1,
                WaveMore30 = false,
                UserSParam = false,
                ThicknessOfPanel = 0.1,
                TensileStrenghtOfInternalfaceSheet = 28.0000000e7,
                DiameterOfBoltsd1 = 0.0055,
                ThicknessOfPlate = 0.0005,
                NumberOfBolts = 2,
                DistanceOfBoltsCk1 = 0.6,
                DistanceOfBoltsCk2 = 0,
            };
        }

        /// <summary>
        /// Answers INotifyDataErrorInfo queries from the errors the validator stores.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return _validator.GetErrors(propertyName);
        }

        /// <summary>
        /// Returns a newly built SandwichPanelData holding the current values, including
        /// Restriction.
        /// </summary>
        public object GetResult()
        {
            return new SandwichPanelData()
            {
                Ecc = Ecc,
                Ect = Ect,
                WidthOfpanel = WidthOfpanel,
                WaveMore30 = WaveMore30,
                UserSParam = UserSParam,
                ThicknessOfPanel = ThicknessOfPanel,
                TensileStrenghtOfInternalfaceSheet = TensileStrenghtOfInternalfaceSheet,
                DiameterOfBoltsd1 = DiameterOfBoltsd1,
                ThicknessOfPlate = ThicknessOfPlate,
                NumberOfBolts = NumberOfBolts,
                DistanceOfBoltsCk1 = DistanceOfBoltsCk1,
                DistanceOfBoltsCk2 = DistanceOfBoltsCk2,
                Restriction = Restriction,
            };
        }

        /// <summary>
        /// The argument must be a SandwichPanelArgs, or the cast throws. Each value goes through
        /// its setter, so changed values raise notifications and bindings refresh.
        /// </summary>
        public void OnOpen(object data)
        {
            SandwichPanelArgs args = (SandwichPanelArgs)data;
            Ecc = args.Data.Ecc;
            Ect = args.Data.Ect;
            WidthOfpanel = args.Data.WidthOfpanel;
            WaveMore30 = args.Data.WaveMore30;
            UserSParam = args.Data.UserSParam;
            ThicknessOfPanel = args.Data.ThicknessOfPanel;
            TensileStrenghtOfInternalfaceSheet = args.Data.TensileStrenghtOfInternalfaceSheet;
            DiameterOfBoltsd1 = args.Data.DiameterOfBoltsd1;
            ThicknessOfPlate = args.Data.ThicknessOfPlate;
            NumberOfBolts = args.Data.NumberOfBolts;
            DistanceOfBoltsCk1 = args.Data.DistanceOfBoltsCk1;
            DistanceOfBoltsCk2 = args.Data.DistanceOfBoltsCk2;
            // Restriction is set last; its setter also refreshes Title.
            Restriction = args.Data.Restriction;
        }

        /// <summary>
        /// Draws a fixed schematic of a panel with four bolts and three labelled dimensions. All
        /// coordinates are constants, so the picture does not follow the entered values.
        /// </summary>
        private Scene2D DrawSandwitchPicture()
        {
            // Shifts a bolt point by 20 in y, so the bolt dimensions start away from the bolt
            // centres.
            Point BoltDimPosition(Point t) => t + new Vector(0, 20);

            var scene = new Scene2D();
            var thinLinePen = new Pen(Brushes.Black, 2.0);

            // The panel spans x from -500 to 500 and y from -100 to 300. The rectangle is only
            // filled; its edges are drawn separately below.
            var bottomLeft = new Point(-500, -100);
            var bottomRight = new Point(500, -100);
            var topLeft = new Point(-500, 300);

            var panelBrush = new LinearGradientBrush(Colors.WhiteSmoke, Colors.White, new Point(0, 0.8), new Point(0, 1.1));
            scene.AddRectangle(new Rect(topLeft, bottomRight), null, panelBrush, false);

            // The bottom and both sides get lines, and the top edge at y = 300 has none.
            scene.AddLine(bottomLeft, bottomRight, thinLinePen);
            scene.AddLine(bottomLeft, topLeft, thinLinePen);
            scene.AddLine(bottomRight, new Point(500, 300), thinLinePen);

            // A dash-dot axis at y = 0, reaching 50 units past each side of the panel; the bolts
            // sit on it.
            var dashDotPen = new Pen(Brushes.Black, 1.0);
            dashDotPen.DashStyle = new DashStyle(new[] { 10.0, 10.0, 0.0, 10.0 }, 1.0);
            scene.AddLine(new Point(-550, 0), new Point(550, 0), dashDotPen);

            Pen boltsPen = Scene2D.DefaultPen;
            // Each bolt is a filled circle of radius 15 with a cross whose arms reach 5 beyond the
            // circle, 20 from the centre.
            void AddBolt(Point position)
            {
                scene.AddCircle(position, 15, boltsPen, new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 128, 176)));
                scene.AddLine(new Point(position.X - 15 - 5, position.Y), new Point(position.X + 15 + 5, position.Y), boltsPen);
                scene.AddLine(new Point(position.X, position.Y - 15 - 5), new Point(position.X, position.Y + 15 + 5), boltsPen);
            }

            // The bolts are symmetric about x = 0: the outer pair at ±300 and the inner pair at
            // ±125.
            var bolt1 = new Point(-300, 0);
            var bolt2 = new Point(-125, 0);
            var bolt3 = new Point(125, 0);
            var bolt4 = new Point(300, 0);
            AddBolt(bolt1);
            AddBolt(bolt2);
            AddBolt(bolt3);
            AddBolt(bolt4);

            Pen thinPen = Scene2D.DefaultPen;
            // Dimension texts come from the constant label properties through one-time bindings.
            // The width dimension B spans the bottom edge at offset 30.
            var panelWidthBinding = new Binding(nameof(DimensionPanelWidth))
                {Source = this, Mode = BindingMode.OneTime};
            scene.AddDimension(bottomLeft, bottomRight, 30, false, DimTextPosition.Above, text: panelWidthBinding, pen: thinPen);

            var boltsCk1Binding = new Binding(nameof(DimensionBoltsCk1)) { Source = this, Mode = BindingMode.OneTime };
            // Ck1 spans the outer bolts at offset 60, while Ck2 below spans the inner bolts at
            // offset 30.
            scene.AddDimension(BoltDimPosition(bolt1), BoltDimPosition(bolt4), 60, false, DimTextPosition.Below, text: boltsCk1Binding, pen: thinPen);

            var boltsCk2Binding = new Binding(nameof(DimensionBoltsCk2)) { Source = this, Mode = BindingMode.OneTime };
            scene.AddDimension(BoltDimPosition(bolt2), BoltDimPosition(bolt3), 30, false, DimTextPosition.Below, text: boltsCk2Binding, pen: thinPen);

            return scene;
        }

        /// <summary>
        /// Range for DistanceOfBoltsCk1: 0 to 0.6 with exactly 2 bolts. With any other count, the
        /// upper bound is DistanceOfBoltsCk2 + 1.2, so Ck2 = 0.3 allows up to 1.5.
        /// </summary>
        private void GetDistanceOfBoltsCk1(out double min, out double max)
        {
            if (NumberOfBolts == 2)
            {
                min = 0.0;
                max = 0.6;
            }
            else
            {
                min = 0;
                max = DistanceOfBoltsCk2 + 1.2;
            }
        }

        /// <summary>
        /// Range for ThicknessOfPlate, named in its attribute.
        /// </summary>
        private void GetThicknessOfPlate(out double min, out double max)
        {
            // With the "talvedex" command line option, a wider range of 0 to 0.1 applies. Otherwise
            // the range is 0.0004 to 0.01.
            if (CommandLineArgs.Contains("talvedex"))
            {
                min = 0;
                max = 0.1;
            }
            else
            {
                min = 0.0004;
                max = 0.01;
            }
        }

        /// <summary>
        /// HasErrors is updated before the event is forwarded, so ErrorsChanged handlers already
        /// see the new state.
        /// </summary>
        private void OnErrorsChanged(object sender, string propertyName)
        {
            HasErrors = _validator.HasErrors();
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }
    }
}
