/*
 * Keeps the purlin view model's editable state in private fields and moves it to and from a
 * SameSpanData model. Each property setter ignores an unchanged value, otherwise stores it through
 * Set and reports a PropertyChangeCache entry through OnSourcePropertyChanged2. SetModel fills the
 * fields straight from the model, applies the country code and copies the profile layout, then
 * raises one notification for every property. GetModel writes the same fields back into the held
 * model, creating one if none was loaded, and stamps version 12. SetModel and GetModel must use
 * the same field-to-property pairs, or values will be lost or swapped on a round trip.
 */
using System;
using System.Collections.Generic;
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using Pelvilor.Purlins.Views;

using Microsoft.Win32;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using System.Windows.Input;
using System.ComponentModel.Design;
using Instances;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        /// <summary>
        /// Backed by windZones4, which SetModel fills from the model's WindZonesPressure2.
        /// </summary>
        public List<WindZone> WindZonesPressure2
        {
            get { return windZones4; }
            set
            {
                // The static object.Equals compares List instances by reference, so a different
                // list with the same items still counts as a change. Assigning back the same list
                // after editing it in place is skipped and raises no notification.
                if (Equals(windZones4, value)) return;
                Set(nameof(WindZonesPressure2), ref windZones4, value);
                OnSourcePropertyChanged2(this, PropertyChangeCache.WindZonesPressure2);
            }
        }

        public bool IsExtenededOptimization
        {
            get { return isExtendedOptimization; }
            set
            {
                // A plain bool comparison; setting the current value raises nothing.
                if (isExtendedOptimization == value) return;
                Set(nameof(IsExtenededOptimization), ref isExtendedOptimization, value);
                OnSourcePropertyChanged2(this, PropertyChangeCache.IsExtenededOptimization);
            }
        }

        public bool FirstStartExtendedInput
        {
            get { return firstStartExtendedInput; }
            set
            {
                if (firstStartExtendedInput == value) return;
                Set(nameof(FirstStartExtendedInput), ref firstStartExtendedInput, value);
                OnSourcePropertyChanged2(this, PropertyChangeCache.FirstStartExtendedInput);
            }
        }

        public bool IsLoadForces
        {
            get { return isLoadForces; }
            set
            {
                if (isLoadForces == value) return;
                Set(nameof(IsLoadForces), ref isLoadForces, value);
                OnSourcePropertyChanged2(this, PropertyChangeCache.IsLoadForces);
            }
        }

        public List<LoadForce> LoadForces
        {
            get { return loadForces; }
            set
            {
                // The reference comparison used for the wind zone lists applies here too: only a
                // different list instance gets past this check.
                if (Equals(loadForces, value)) return;
                Set(nameof(LoadForces), ref loadForces, value);
                OnSourcePropertyChanged2(this, PropertyChangeCache.LoadForces);
            }
        }

        public CombinationsAndLoadCases CombinationsAndLoadCases
        {
            get { return combinationsAndLoadCases; }
            set
            {
                // This uses whatever Equals CombinationsAndLoadCases defines, falling back to a
                // reference comparison if it defines none.
                if (Equals(combinationsAndLoadCases, value)) return;
                Set(nameof(CombinationsAndLoadCases), ref combinationsAndLoadCases, value);
                OnSourcePropertyChanged2(this, PropertyChangeCache.CombinationsAndLoadCases);
                // A second entry is reported so that values depending on the combinations are
                // refreshed along with the property itself.
                OnSourcePropertyChanged2(this, PropertyChangeCache.CombinationsAndLoadCasesDependent);
            }
        }

        public WindLoad ReferencedWindData
        {
            get { return referencedWindData; }
            set
            {
                if (Equals(referencedWindData, value)) return;
                Set(nameof(ReferencedWindData), ref referencedWindData, value);
                OnSourcePropertyChanged2(this, PropertyChangeCache.ReferencedWindData);
            }
        }

        /// <summary>
        /// Loads every value without going through the property setters, so there are no equality
        /// checks or per-property notifications during the load.
        /// </summary>
        public override void SetModel(SameSpanData model)
        {
            if (null == model)
                throw new ArgumentNullException(nameof(model));

            // The model reference is kept, so GetModel later writes into this same instance and
            // any caller still holding it sees those values.
            this.model = model;
            // Reference-type values, such as the wind zone and load force lists, are shared with
            // the model rather than copied. Editing them through the view model also changes the
            // model's objects.
            bayLength = model.BayLength;
            baysCount = model.BaysCount;
            deadLoad = model.DeadLoad;
            deflectionLimit = model.DeflectionLimit;
            deflectionLimit2 = model.DeflectionLimit2;
            doubleProfile = model.DoubleProfile;
            doubleSpanArrangement = model.DoubleSpanArrangement;
            imposedLoad = model.ImposedLoad;
            imposedLoad2 = model.ImposedLoad2;
            isExtendedInput = model.IsExtendedInput;
            loadWidth = model.LoadWidth;
            isNormalForce = model.IsNormalForce;
            normalForce = model.NormalForce;
            purlinStability = model.PurlinStability;
            roofAngle = model.RoofAngle;
            roofType = model.RoofType;
            snowLoad = model.SnowLoad;
            snowLoadAcc2 = model.SnowLoadAcc_2;
            isSnowLoadAc = model.IsSnowLoadAc;
            isSnowLoadAcc1 = model.IsSnowLoadAcc_1;
            isSnowLoadAcc2 = model.IsSnowLoadAcc_2;
            snowLoadAc = model.SnowLoadAc;
            struts = model.Struts;
            // SupplementaryLoad is kept in stiffenerValue and System in talvedexSystem; GetModel
            // uses the same pairs, so renaming one side means renaming the other.
            stiffenerValue = model.SupplementaryLoad;
            talvedexSystem = model.System;
            displayPressure = model.WindPressure;
            displaySuction = model.WindUplift;
            profileNameValue = model.ReinforceProfile;
            extendedData = model.ExtendedData;
            calculationSettings = model.CalculationSettings;
            windData = model.WindData;
            snowData = model.SnowData;
            calculateWindLoad = model.IsWindCalculated;
            isValidWindCalculated = model.IsValidWindCalculated;
            sandwichPanelData1 = model.SandwichPanelDataPUR;
            sandwichPanelData2 = model.SandwichPanelDataMW;
            panelNote = model.ProjectNote;
            fireResistanceData = model.FireResistanceData;

            // isFireFlag holds the model's IsSnowDrifts flag; GetModel writes it back to the same
            // property.
            isFireFlag = model.IsSnowDrifts;
            snowDrifts = model.SnowDrifts;

            isDriftFlagA = model.IsSnowDriftsAcc1;
            snowDrifts2 = model.SnowDriftsAcc1;

            isDriftFlagB = model.IsSnowDriftsAcc2;
            snowDrifts3 = model.SnowDriftsAcc2;

            // Each wind zone count is stored next to its list. Both values come from the model as
            // they are, with no check that the count matches the list length.
            numberOfWindZonesUplift = model.NumberOfWindZonesUplift;
            windZones1 = model.WindZonesUplift;
            calculateWindLoad3 = model.CalculateWindLoad;

            calculateWindLoad2 = model.CalculateWindLoad2;
            numberOfWindZonesUplift2 = model.NumberOfWindZonesUplift2;
            windZones2 = model.WindZonesUplift2;

            numberOfWindZonesPressure = model.NumberOfWindZonesPressure;
            windZones3 = model.WindZonesPressure;

            numberOfWindZonesPressure2 = model.NumberOfWindZonesPressure2;
            windZones4 = model.WindZonesPressure2;

            isExtendedOptimization = model.IsExtenededOptimization;
            firstStartExtendedInput = model.FirstStartExtendedInput;
            isLoadForces = model.IsLoadForces;
            loadForces = model.LoadForces;
            combinationsAndLoadCases = model.CombinationsAndLoadCases;
            referencedWindData = model.ReferencedWindData;

            // Called after all fields are set, so it runs against the loaded state. The country
            // code has no field here; GetModel reads it back through GetCountryCode.
            SetCountryCode(model.CountryCode);
            // Runs after the fields are loaded and before the notification below, so bindings see
            // the layout after the copy.
            profilesLayoutBinder.CopyFirstToSecond();

            // A single notification for all properties at the end lets bindings read one complete,
            // consistent state instead of a partly loaded one.
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Returns the held model after overwriting its values from the fields. Calling it
        /// repeatedly returns the same instance.
        /// </summary>
        public override SameSpanData GetModel()
        {
            // If SetModel was never called, a new model is created and kept, so later calls reuse
            // it.
            if (null == model)
                model = new SameSpanData();
            // The version is set to 12 on every save, whatever version the loaded model had.
            model.Version = 12;
            model.BayLength = bayLength;
            model.BaysCount = baysCount;
            model.DeadLoad = deadLoad;
            model.DeflectionLimit = deflectionLimit;
            model.DeflectionLimit2 = deflectionLimit2;
            model.DoubleProfile = doubleProfile;
            model.DoubleSpanArrangement = doubleSpanArrangement;
            model.ImposedLoad = imposedLoad;
            model.ImposedLoad2 = imposedLoad2;
            model.IsExtendedInput = isExtendedInput;

            model.LoadWidth = loadWidth;
            model.IsNormalForce = isNormalForce;
            model.NormalForce = normalForce;
            model.PurlinStability = purlinStability;
            model.RoofAngle = roofAngle;
            model.RoofType = roofType;
            model.SnowLoad = snowLoad;
            model.SnowLoadAcc_2 = snowLoadAcc2;
            model.IsSnowLoadAc = isSnowLoadAc;
            model.IsSnowLoadAcc_1 = isSnowLoadAcc1;
            model.IsSnowLoadAcc_2 = isSnowLoadAcc2;
            model.SnowLoadAc = snowLoadAc;
            model.Struts = struts;
            // This is the reverse of the pairing in SetModel, so a loaded SupplementaryLoad is
            // written back unchanged.
            model.SupplementaryLoad = stiffenerValue;
            model.System = talvedexSystem;
            model.WindPressure = displayPressure;
            model.WindUplift = displaySuction;
            model.ReinforceProfile = profileNameValue;
            model.ExtendedData = extendedData;
            model.CalculationSettings = calculationSettings;
            model.WindData = windData;
            model.SnowData = snowData;
            model.IsWindCalculated = calculateWindLoad;
            model.IsValidWindCalculated = isValidWindCalculated;
            model.SandwichPanelDataPUR = sandwichPanelData1;
            model.SandwichPanelDataMW = sandwichPanelData2;
            model.ProjectNote = panelNote;
            model.FireResistanceData = fireResistanceData;

            // isFireFlag is written back to IsSnowDrifts, the same property SetModel read it from.
            model.IsSnowDrifts = isFireFlag;
            model.SnowDrifts = snowDrifts;

            model.IsSnowDriftsAcc1 = isDriftFlagA;
            model.SnowDriftsAcc1 = snowDrifts2;

            model.IsSnowDriftsAcc2 = isDriftFlagB;
            model.SnowDriftsAcc2 = snowDrifts3;

            model.NumberOfWindZonesUplift = numberOfWindZonesUplift;
            model.WindZonesUplift = windZones1;
            model.CalculateWindLoad = calculateWindLoad3;

            model.CalculateWindLoad2 = calculateWindLoad2;
            model.NumberOfWindZonesUplift2 = numberOfWindZonesUplift2;
            model.WindZonesUplift2 = windZones2;

            model.NumberOfWindZonesPressure = numberOfWindZonesPressure;
            model.WindZonesPressure = windZones3;

            model.NumberOfWindZonesPressure2 = numberOfWindZonesPressure2;
            model.WindZonesPressure2 = windZones4;

            model.IsExtenededOptimization = isExtendedOptimization;
            model.FirstStartExtendedInput = firstStartExtendedInput;
            model.IsLoadForces = isLoadForces;
            model.LoadForces = loadForces;
            model.CombinationsAndLoadCases = combinationsAndLoadCases;
            model.ReferencedWindData = referencedWindData;

            // The country code comes from GetCountryCode, not from a field, so it reflects
            // whatever SetCountryCode last applied.
            model.CountryCode = GetCountryCode();

            return model;
        }

        /// <summary>
        /// A get-only auto-property, so it can only be assigned in a constructor or an initializer.
        /// </summary>
        public ICommand ExportResultsCommand { get; }
    }
}
