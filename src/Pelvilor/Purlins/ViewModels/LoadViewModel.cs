/*
 * Backs an editor for seven surface loads on purlins: dead, supplementary, two imposed, snow, wind
 * pressure and wind uplift. CreateForCountry gets an instance from the DI container and fills in
 * defaults, two of which depend on the country. ValidateProperty checks one named property at a
 * time against surface-load ranges. SetModel copies a LoadData into the fields and keeps that
 * object, and GetModel writes the fields back into it, or into a new LoadData if SetModel was
 * never called.
 */
using System;
using Pelvilor.Common;
using Pelvilor.DataModel;
using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.Purlins.ViewModels
{
    public class LoadViewModel : ViewModelBase
    {
        /// <summary>
        /// Data object last given to SetModel. GetModel reuses and updates it, so callers share one
        /// instance with this view model.
        /// </summary>
        private LoadData loadModel;
        private double deadLoad;
        private double supplementaryLoad;
        private double imposedLoad;
        private double imposedLoad2;
        private double snowLoad;
        private double windPressure;
        private double windUplift;


        public LoadViewModel()
        {
        }
        /// <summary>
        /// Sets the values through the property setters, so change notifications are raised. For
        /// example, JP gives ImposedLoad 250 and SnowLoad 600, MX gives 300 for both, and a country
        /// not listed gives 750 and 600.
        /// </summary>
        internal static LoadViewModel CreateForCountry(CountryCode selectedCountry)
        {
            LoadViewModel vm = DIContainer.GetObject<LoadViewModel>();
            vm.DeadLoad = 200;
            vm.SupplementaryLoad = 100;
            vm.ImposedLoad = LiveLoadByCountry(selectedCountry);
            vm.ImposedLoad2 = 0;
            vm.SnowLoad = SnowLoadByCountry(selectedCountry);
            vm.WindPressure = 600;
            vm.WindUplift = 200;
            return vm;
        }

        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            // Stays empty unless the action for propertyName runs and reports a message. An
            // unknown or unmatched name therefore yields null, which means no error.
            string validationMsg = string.Empty;
            ViewModelBase.Validator
                .GetEmpty()
                    .AddAction(() => DeadLoad, () =>
                    {
                        // Dead load alone gets its own bounds: at least 50, with no upper limit.
                        // The other loads use the validator's default range.
                        validationMsg = ViewModelBase.Validator.ValidateSurfaceLoad(DeadLoad, 50, double.PositiveInfinity);
                    })
                    .AddAction(() => SupplementaryLoad, () =>
                    {
                        validationMsg = ViewModelBase.Validator.ValidateSurfaceLoad(SupplementaryLoad);
                    })
                    .AddAction(() => ImposedLoad, () =>
                    {
                    validationMsg = ViewModelBase.Validator.ValidateSurfaceLoad(ImposedLoad); ;
                    })
                    .AddAction(() => ImposedLoad2, () =>
                    {
                    validationMsg = ViewModelBase.Validator.ValidateSurfaceLoad(ImposedLoad2); ;
                    })
                    .AddAction(() => SnowLoad, () =>
                    {
                        validationMsg = ViewModelBase.Validator.ValidateSurfaceLoad(SnowLoad);
                    })
                    .AddAction(() => WindUplift, () =>
                    {
                        validationMsg = ViewModelBase.Validator.ValidateSurfaceLoad(WindUplift);
                    })
                    .AddAction(() => WindPressure, () =>
                    {
                        validationMsg = ViewModelBase.Validator.ValidateSurfaceLoad(WindPressure);
                    })
                    .TriggerActionOnProperty(propertyName);

            if (!string.IsNullOrEmpty(validationMsg))
                return new PropertyError() { PropertyName = propertyName, Error = validationMsg , PresentInList = false};
            else return null;
        }

        /// <summary>
        /// Imposed load defaults are 400 for US, 250 for JP, 300 for MX and 750 for every other
        /// country code.
        /// </summary>
        private static double LiveLoadByCountry(CountryCode selectedCountry)
        {
            switch (selectedCountry)
            {
                case CountryCode.US:
                    return 400d;
                case CountryCode.JP:
                    return 250d;
                case CountryCode.MX:
                    return 300d;
                default:
                    return 750;
            }
            
        }
        /// <summary>
        /// Only MX gets 300; every other country, US and JP included, gets 600.
        /// </summary>
        private static double SnowLoadByCountry(CountryCode selectedCountry)
        {
            return (selectedCountry == CountryCode.MX) ? 300 : 600;
        }

        public double DeadLoad
        {
            get { return deadLoad; }
            set
            {
                // Doubles are compared exactly. An unchanged value returns early, so neither Set
                // nor the change notification runs. The other load setters follow the same
                // pattern.
                if (deadLoad == value) return;

                Set(ref deadLoad, value);
                RaisePropertyChanged(() => DeadLoad);
            }
        }
        public double SupplementaryLoad
        {
            get { return supplementaryLoad; }
            set
            {
                if (supplementaryLoad == value) return;

                Set(ref supplementaryLoad, value);
                RaisePropertyChanged(() => SupplementaryLoad);
            }
        }
        public double ImposedLoad
        {
            get { return imposedLoad; }
            set
            {
                if (imposedLoad == value) return;

                Set(ref imposedLoad, value);
                RaisePropertyChanged(() => ImposedLoad);
            }
        }

        public double ImposedLoad2
        {
            get { return imposedLoad2; }
            set
            {
                if (imposedLoad2 == value) return;

                Set(ref imposedLoad2, value);
                RaisePropertyChanged(() => ImposedLoad2);
            }
        }
        

        public double SnowLoad
        {
            get { return snowLoad; }
            set
            {
                if (snowLoad == value) return;

                Set(ref snowLoad, value);
                RaisePropertyChanged(() => SnowLoad);
            }
        }

        public double WindPressure
        {
            get { return windPressure; }
            set
            {
                if (windPressure == value) return;

                Set(ref windPressure, value);
                RaisePropertyChanged(() => WindPressure);
            }
        }
        public double WindUplift
        {
            get { return windUplift; }
            set
            {
                if (windUplift == value) return;

                Set(ref windUplift, value);
                RaisePropertyChanged(() => WindUplift);
            }
        }

        public void SetModel(LoadData model)
        {
            if (model == null)
            {
                // A null model is rejected before any field changes, so the previous model and
                // values stay in place.
                throw new ArgumentNullException(nameof(model));
            }
            else
            {
                // Fields are assigned directly, bypassing the setters, so these assignments raise
                // no PropertyChanged.
                this.loadModel = model;

                this.deadLoad = model.DeadLoad;
                this.supplementaryLoad = model.SupplementaryLoad;
                this.imposedLoad = model.ImposedLoad;
                this.imposedLoad2 = model.ImposedLoad2;
                this.snowLoad = model.SnowLoad;
                this.windPressure = model.WindPressure;
                this.windUplift = model.WindUplift;
            }
        }        

        public LoadData GetModel()
        {
            if (loadModel == null)
            {
                // Without a prior SetModel, a fresh LoadData is created and kept, so later calls
                // keep updating that same object.
                loadModel = new LoadData();
            }
            // All seven loads are copied back on every call. This overwrites whatever the shared
            // LoadData held, including any change made to it after SetModel.
            loadModel.DeadLoad = this.deadLoad;
            loadModel.SupplementaryLoad = this.supplementaryLoad;
            loadModel.ImposedLoad = this.imposedLoad;
            loadModel.SnowLoad = this.snowLoad;
            loadModel.WindPressure = this.windPressure;
            loadModel.WindUplift = this.windUplift;
            loadModel.ImposedLoad2 = this.imposedLoad2;
            return loadModel;
        }
    }
}
