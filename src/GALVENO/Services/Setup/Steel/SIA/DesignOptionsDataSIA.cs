/*
 * Holds the design-check settings of one steel design group: which checks are suppressed,
 * stability and deflection options, and a block of fire-design parameters. The constructor and
 * RestoreValues both run InitValues, which sets defaults through the property setters, fills the
 * fire block through InitFireDesignSetting and marks the object modified. Persistence is split
 * between OnStore, which stamps the version before the base store, and OnLoad, which runs after
 * the base load to derive the Initialized flags and upgrade data stored as ver0 or ver1.
 * GetShallowCopy builds a new instance, so constructor defaults apply first and are then
 * overwritten by the copied values.
 */
using System;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Steel.SIA;
using GALVENO.SWCCCheckData;
using CI.DataModel;
using GALVENO.Services;

namespace GALVENO.Services.Setup.Steel.SIA
{
    /// <summary>
    /// Design-check settings for one SIA steel design group; they are persisted with a version
    /// number and copied through GetShallowCopy.
    /// </summary>
    public class DesignOptionsDataSIA : ElementBase, IDesignOptionsSteelDataSIA
    {

        /// <summary>
        /// The stored version decides in OnLoad whether fire settings need filling in; Current is
        /// pinned to 2 so the numbering stays stable.
        /// </summary>
        private enum Version
        {
            /// <summary>
            /// OnLoad compares the stored number with ver1, so a stored 0 or 1 triggers the
            /// fire-settings upgrade while 2 (Current) does not.
            /// </summary>
            ver0,
            ver1,
            Current = 2
        }


        /// <summary>
        /// Because InitValues runs here, every new instance, including each copy made by
        /// GetShallowCopy, starts with defaults, has raised change notifications for the non-fire
        /// settings and is already marked modified.
        /// </summary>
        public DesignOptionsDataSIA()
            : base()
        {
            InitValues();
        }


        public override string Name
        {
            get
            {
                // Falls back to DefaultName when the name is null or empty, so the getter never
                // returns an empty name.
                if (base.Name == null || base.Name == string.Empty)
                    return this.DefaultName;
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }


        /// <summary>
        /// Computed on every read from the current Id rather than stored, so the Name getter
        /// returns it only while no explicit name has been set.
        /// </summary>
        public override string DefaultName
        {
            get
            {
                // Built from the Id, so for Id 7 this gives "DG 7".
                return "DG " + this.Id.ToString();
            }
        }

        /// <summary>
        /// Starts false here, and InitValues also sets it to false, so the stability check runs
        /// unless it is turned off later.
        /// </summary>
        private bool supressBucklingCheck = false;


        /// <summary>
        /// The property name differs from the field, and OnPropertyChanged is raised with the
        /// property name "SuppressStabilityCheck".
        /// </summary>
        public bool SuppressStabilityCheck
        {
            get { return supressBucklingCheck; }
            set
            {
                supressBucklingCheck = value;
                OnPropertyChanged("SuppressStabilityCheck");
            }
        }

        /// <summary>
        /// Has no initializer, but the constructor sets it to true through InitValues, so a new
        /// group skips the deflection check.
        /// </summary>
        private bool supressDeflectionCheck;
        public bool SupressDeflectionCheck
        {
            get { return supressDeflectionCheck; }
            set
            {
                supressDeflectionCheck = value;
                OnPropertyChanged("SupressDeflectionCheck");
            }
        }

        /// <summary>
        /// Has no initializer; InitValues sets it to false, so the plastic check runs by default.
        /// </summary>
        private bool suppressPlasticCheck;
        public bool SuppressPlasticCheck
        {
            get { return suppressPlasticCheck; }
            set
            {
                suppressPlasticCheck = value;
                OnPropertyChanged("SuppressPlasticCheck");
            }
        }

        private bool ignoreClass4 = false;

        public bool IgnoreClass4
        {
            get { return ignoreClass4; }
            set
            {
                ignoreClass4 = value;
                OnPropertyChanged("IgnoreClass4");
            }
        }


        /// <summary>
        /// The initializer gives false, but InitValues sets true in the constructor; OnLoad reads
        /// the loaded value, and when it is false it forces strengthInitialized to true.
        /// </summary>
        private bool useCheckSettingsFromProjectSetup = false;

        public bool UseCheckSettingsFromProjectSetup
        {
            get
            {
                return useCheckSettingsFromProjectSetup;
            }
            set
            {
                useCheckSettingsFromProjectSetup = value;
                this.OnPropertyChanged("UseCheckSettingsFromProjectSetup");
            }
        }


        /// <summary>
        /// Defaults to L2000 through InitValues; GetShallowCopy copies it across together with the
        /// other check settings.
        /// </summary>
        private DeflectionCriterium criteriumForDeflectionCheck;

        public DeflectionCriterium CriteriumForDeflectionCheck
        {
            get
            {
                return criteriumForDeflectionCheck;
            }
            set
            {
                criteriumForDeflectionCheck = value;
                this.OnPropertyChanged("CriteriumForDeflectionCheck");
            }
        }

        /// <summary>
        /// OnLoad can only set this to true, never clear it, and InitValues leaves it alone, so
        /// once true it stays true unless the setter is called.
        /// </summary>
        private bool strengthInitialized = false;

        public bool StrengthInitialized
        {
            get
            {
                return strengthInitialized;
            }
            set
            {
                strengthInitialized = value;
                this.OnPropertyChanged("StrengthInitialized");
            }
        }

        /// <summary>
        /// Paired with stabilityInitialized: after a load with this flag false,
        /// stabilityInitialized becomes true.
        /// </summary>
        private bool useBucklingSettingsFromProjectSetup = false;

        public bool UseBucklingSettingsFromProjectSetup
        {
            get
            {
                return useBucklingSettingsFromProjectSetup;
            }
            set
            {
                useBucklingSettingsFromProjectSetup = value;
                this.OnPropertyChanged("UseBucklingSettingsFromProjectSetup");
            }
        }

        /// <summary>
        /// Like strengthInitialized, InitValues and RestoreValues do not reset it.
        /// </summary>
        private bool stabilityInitialized = false;
        public bool StabilityInitialized
        {
            get
            {
                return stabilityInitialized;
            }
            set
            {
                stabilityInitialized = value;
                this.OnPropertyChanged("StabilityInitialized");
            }
        }

        /// <summary>
        /// The initializer and InitValues both give SecondOrder, so RestoreValues returns it to the
        /// same value a new object has.
        /// </summary>
        private LoadingIfluence loadInfluence = LoadingIfluence.SecondOrder;
        public LoadingIfluence LoadInfluence
        {
            get
            {
                return loadInfluence;
            }
            set
            {
                loadInfluence = value;
                this.OnPropertyChanged("LoadInfluence");
            }
        }


        /// <summary>
        /// This flag, Use4533IfNecessary and IgnoreMzFor634 are each reset to false by InitValues
        /// and copied one by one in GetShallowCopy.
        /// </summary>
        private bool useEN1993Art634ForNonuniformMember = false;
        public bool UseEN1993Art634ForNonuniformMember
        {
            get { return useEN1993Art634ForNonuniformMember; }
            set
            {
                useEN1993Art634ForNonuniformMember = value;
                this.OnPropertyChanged("UseEN1993Art634ForNonuniformMember");
            }
        }

        private bool use4533IfNecessary = false;

        public bool Use4533IfNecessary
        {
            get { return use4533IfNecessary; }
            set
            {
                use4533IfNecessary = value;
                this.OnPropertyChanged("Use4533IfNecessary");
            }
        }


        private bool ignoreMzFor634 = false;
        public bool IgnoreMzFor634
        {
            get { return ignoreMzFor634; }
            set
            {
                ignoreMzFor634 = value;
                this.OnPropertyChanged("IgnoreMzFor634");
            }
        }


        /// <summary>
        /// SwayYY and SwayZZ are separate flags with no link between them in this class; both are
        /// reset to false by InitValues.
        /// </summary>
        private bool swayYY = false;
        public bool SwayYY
        {
            get { return swayYY; }
            set
            {
                this.swayYY = value;
                OnPropertyChanged("SwayYY");
            }
        }

        private bool swayZZ = false;
        public bool SwayZZ
        {
            get { return swayZZ; }
            set
            {
                this.swayZZ = value;
                OnPropertyChanged("SwayZZ");
            }
        }

        /// <summary>
        /// Not set in InitValues, so it starts at 0 until it is assigned.
        /// </summary>
        private double slendernessLimit;
        /// <summary>
        /// GetShallowCopy copies it, but RestoreValues keeps the current value because InitValues
        /// never assigns it.
        /// </summary>
        public double SlendernessLimit
        {
            get { return slendernessLimit; }
            set
            {
                slendernessLimit = value;
                this.OnPropertyChanged("SlendernessLimit");
            }
        }

        /// <summary>
        /// Written only in OnStore and read in OnLoad to decide whether old data needs upgrading.
        /// </summary>
        private int version;

        /// <summary>
        /// The fire-design setters below raise no OnPropertyChanged, unlike the strength and
        /// stability settings above.
        /// </summary>
        private bool useFireDesignSettingsFromProjectSetup = false;

        /// <summary>
        /// Set to true by InitFireDesignSetting, so fire settings come from the project setup
        /// unless it is changed.
        /// </summary>
        public bool UseFireDesignSettingsFromProjectSetup
        {
            get
            {
                return this.useFireDesignSettingsFromProjectSetup;
            }
            set
            {
                this.useFireDesignSettingsFromProjectSetup = value;
            }
        }

        /// <summary>
        /// Set to false by InitFireDesignSetting, so the fire check stays off until it is enabled.
        /// </summary>
        private bool executeFireDesignCheck = false;
        public bool ExecuteFireDesignCheck
        {
            get
            {
                return this.executeFireDesignCheck;
            }
            set
            {
                this.executeFireDesignCheck = value;
            }
        }

        /// <summary>
        /// The fire fields from here down to UnitMass all get their defaults in
        /// InitFireDesignSetting, both for new objects and for loaded ver0/ver1 data.
        /// </summary>
        private CalculationModel calcModel;
        public CalculationModel CalcModel
        {
            get
            {
                return this.calcModel;
            }
            set
            {
                this.calcModel = value;
            }
        }

        private CriticalTemperature criticalTemperature;
        public CriticalTemperature CriticalTemperature
        {
            get
            {
                return this.criticalTemperature;
            }
            set
            {
                this.criticalTemperature = value;
            }
        }

        /// <summary>
        /// Defaults to 900, assigned as a plain double with no conversion in this class.
        /// </summary>
        private double requiredTimeOfFireResistance;
        public double RequiredTimeOfFireResistance
        {
            get { return this.requiredTimeOfFireResistance; }
            set
            {
                this.requiredTimeOfFireResistance = value;
            }
        }

        private FireExposionType fireExposion;
        public FireExposionType FireExposion
        {
            get
            {
                return this.fireExposion;
            }
            set
            {
                this.fireExposion = value;
            }
        }


        private FireProtectionType protection;
        public FireProtectionType Protection
        {
            get
            {
                return this.protection;
            }
            set
            {
                this.protection = value;
            }
        }

        private TemperatureCurve tempCurve;
        public TemperatureCurve TempCurve
        {
            get
            {
                return this.tempCurve;
            }
            set
            {
                this.tempCurve = value;
            }
        }

        private double heatTransferCoeff;
        public double HeatTransferCoeff
        {
            get
            {
                return this.heatTransferCoeff;
            }
            set
            {
                this.heatTransferCoeff = value;
            }
        }

        private double configFactor;
        public double ConfigFactor
        {
            get
            {
                return this.configFactor;
            }
            set
            {
                this.configFactor = value;
            }
        }

        /// <summary>
        /// SurfaceEmissivity defaults to 0.7 and FireEmisivity to 1; both are copied as plain
        /// doubles.
        /// </summary>
        private double surfaceEmissivity;
        public double SurfaceEmissivity
        {
            get
            {
                return this.surfaceEmissivity;
            }
            set
            {
                this.surfaceEmissivity = value;
            }
        }

        private double fireEmisivity;
        public double FireEmisivity
        {
            get
            {
                return this.fireEmisivity;
            }
            set
            {
                this.fireEmisivity = value;
            }
        }

        private double tempIndependentSpecHeat;
        public double TempIndependentSpecHeat
        {
            get
            {
                return this.tempIndependentSpecHeat;
            }
            set
            {
                this.tempIndependentSpecHeat = value;
            }
        }

        private double thickness;
        public double Thickness
        {
            get
            {
                return this.thickness;
            }
            set
            {
                this.thickness = value;
            }
        }

        private double thermalConduct;
        public double ThermalConduct
        {
            get
            {
                return this.thermalConduct;
            }
            set
            {
                this.thermalConduct = value;
            }
        }

        private double unitMass;
        public double UnitMass
        {
            get
            {
                return this.unitMass;
            }
            set
            {
                this.unitMass = value;
            }
        }


        /// <summary>
        /// Unlike the strength and stability flags, OnLoad never sets this to true;
        /// InitFireDesignSetting clears it, so an upgraded load or a RestoreValues call leaves it
        /// false.
        /// </summary>
        private bool fireDesignInitialized;
        public bool FireDesignInitialized
        {
            get
            {
                return this.fireDesignInitialized;
            }
            set
            {
                this.fireDesignInitialized = value;
            }
        }

        /// <summary>
        /// Called after loading, when the fields hold the stored values.
        /// </summary>
        public override void OnLoad()
        {
            // The base load runs first so the checks below read the stored flag values rather than
            // the constructor defaults.
            base.OnLoad();
            // When project setup is not used, the local strength settings are treated as already
            // initialized; the same applies to stability below.
            if (!useCheckSettingsFromProjectSetup)
                strengthInitialized = true;

            if (!useBucklingSettingsFromProjectSetup)
                stabilityInitialized = true;

            // Data stored as ver0 or ver1 gets default fire settings and is marked modified, so
            // the next save writes them under the current version.
            if (this.version <= (int)Version.ver1)
            {
                // Only the fire block is overwritten; the loaded strength, stability and
                // deflection settings are kept as stored.
                InitFireDesignSetting();
                this.Modify();
            }
        }

        public override void OnStore()
        {
            // The version is stamped before base.OnStore so the stored data always carries the
            // current number.
            this.version = (int)Version.Current;
            base.OnStore();
        }

        /// <summary>
        /// For a source with an empty name and Id 7, Name reads back as "DG 7" and that text is
        /// written into the copy as an explicit name, so the copy keeps "DG 7" even if its own Id
        /// differs.
        /// </summary>
        public override object GetShallowCopy()
        {
            // Copies every setting into a fresh object; Id, version and Flags are not copied, so
            // the copy keeps whatever values the constructor gives it.
            return new DesignOptionsDataSIA()
            {
                StabilityInitialized = this.StabilityInitialized,
                StrengthInitialized = this.StrengthInitialized,
                UseEN1993Art634ForNonuniformMember = this.UseEN1993Art634ForNonuniformMember,
                IgnoreClass4 = this.IgnoreClass4,
                CriteriumForDeflectionCheck = this.CriteriumForDeflectionCheck,
                Name = this.Name,
                LoadInfluence = this.LoadInfluence,
                Use4533IfNecessary = this.Use4533IfNecessary,
                IgnoreMzFor634 = this.IgnoreMzFor634,
                SuppressPlasticCheck = this.SuppressPlasticCheck,
                SuppressStabilityCheck = this.SuppressStabilityCheck,
                SupressDeflectionCheck = this.SupressDeflectionCheck,
                SwayYY = this.SwayYY,
                SwayZZ = this.SwayZZ,
                UseBucklingSettingsFromProjectSetup = UseBucklingSettingsFromProjectSetup,
                UseCheckSettingsFromProjectSetup = UseCheckSettingsFromProjectSetup,
                SlendernessLimit = SlendernessLimit,
                UseFireDesignSettingsFromProjectSetup = UseFireDesignSettingsFromProjectSetup,
                ExecuteFireDesignCheck = ExecuteFireDesignCheck,
                CalcModel = CalcModel,
                CriticalTemperature = CriticalTemperature,
                RequiredTimeOfFireResistance = RequiredTimeOfFireResistance,
                FireExposion = FireExposion,
                Protection = Protection,
                TempCurve = TempCurve,
                HeatTransferCoeff = HeatTransferCoeff,
                ConfigFactor = ConfigFactor,
                SurfaceEmissivity = SurfaceEmissivity,
                FireEmisivity = FireEmisivity,
                TempIndependentSpecHeat = TempIndependentSpecHeat,
                Thickness = Thickness,
                ThermalConduct = ThermalConduct,
                UnitMass = UnitMass,
                FireDesignInitialized = FireDesignInitialized,
            };
        }

        /// <summary>
        /// Resets every setting to its default and marks the object modified.
        /// </summary>
        public void RestoreValues()
        {
            // After a restore, UseCheckSettingsFromProjectSetup and
            // UseBucklingSettingsFromProjectSetup are true again, but StrengthInitialized and
            // StabilityInitialized keep whatever they held before.
            InitValues();
        }

        /// <summary>
        /// SlendernessLimit, Flags and the two Initialized flags for strength and stability are not
        /// reset here.
        /// </summary>
        private void InitValues()
        {
            // With these defaults the deflection check is suppressed while the stability and
            // plastic checks run.
            this.SupressDeflectionCheck = true;
            this.SuppressStabilityCheck = false;
            this.SuppressPlasticCheck = false;
            // Both project-setup flags default to true, so OnLoad's forcing of the Initialized
            // flags only takes effect when stored data has them false.
            this.UseCheckSettingsFromProjectSetup = true;
            this.UseBucklingSettingsFromProjectSetup = true;
            this.SwayYY = false;
            this.SwayZZ = false;
            // L2000 is the deflection criterion a new or restored group starts with, even though
            // the deflection check itself is suppressed by default.
            this.CriteriumForDeflectionCheck = DeflectionCriterium.L2000;
            this.IgnoreClass4 = false;
            this.LoadInfluence = LoadingIfluence.SecondOrder;
            this.UseEN1993Art634ForNonuniformMember = false;
            this.Use4533IfNecessary = false;
            this.IgnoreMzFor634 = false;
            // Because this runs inside InitValues, a restore also resets the whole fire block and
            // clears FireDesignInitialized.
            InitFireDesignSetting();
            // Modify is also called from the constructor, because InitValues runs there.
            base.Modify();
        }

        /// <summary>
        /// Assigns every fire field through its property, which raises no change notification, and
        /// does not call Modify itself; InitValues and the upgrade path in OnLoad each call Modify
        /// after it.
        /// </summary>
        private void InitFireDesignSetting()
        {
            UseFireDesignSettingsFromProjectSetup = true;
            ExecuteFireDesignCheck = false;
            CalcModel = CalculationModel.Simple;
            CriticalTemperature = CriticalTemperature.TempDep;
            // Stored as a plain number with no unit given here; the default is 900.
            RequiredTimeOfFireResistance = 900;
            FireExposion = FireExposionType.SchemeCurve;
            Protection = FireProtectionType.NoProtection;
            TempCurve = TemperatureCurve.Standard;
            // These heat-transfer and material defaults are assigned as literal numbers with no
            // unit handling in this class, so any change must match whatever code reads them.
            HeatTransferCoeff = 25;
            ConfigFactor = 1;
            SurfaceEmissivity = 0.7;
            FireEmisivity = 1;
            TempIndependentSpecHeat = 1.1;
            Thickness = 0.01;
            ThermalConduct = 0.12;
            UnitMass = 550;
            // Cleared so that the fire settings count as defaults until they are set up again.
            FireDesignInitialized = false;
        }

        /// <summary>
        /// Never set by InitValues and not copied by GetShallowCopy, so a copy keeps the default
        /// value of the field; its setter raises no change notification.
        /// </summary>
        private LibraryItemFlags flags;
        public LibraryItemFlags Flags { get { return flags; } set { flags = value; } }
    }

}
