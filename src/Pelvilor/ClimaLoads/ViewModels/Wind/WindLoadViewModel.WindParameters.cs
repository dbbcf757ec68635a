/*
 * Holds the inputs of a wind-load dialog and hands them back when the dialog closes. OnOpen reads
 * the dialog arguments, applies country defaults, loads any supplied model, copies the default
 * base wind speed and then moves the external pressure method to a case that suits the view state.
 * GetResult returns the model only when the dialog was confirmed. A static helper turns a roof
 * type into text from resources, and the combination hooks return null or do nothing. Each
 * remaining property stores into its own private field and calls Set with its own name, but only
 * when the value actually changes.
 */
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources.Resx;
using Prism.Mvvm;
using System;
using System.Globalization;
using System.Text;
using System.Windows;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadViewModel : ModuleViewModel<DataModel.Wind.WindLoad>, IDialogWindowViewModel
    {
        /// <summary>
        /// Entry point when the dialog opens. The data must be a WindLoadDialogArgs: any other type
        /// makes the cast throw, and null fails when CountryCode is read.
        /// </summary>
        public void OnOpen(object data)
        {
            WindLoadDialogArgs args = (WindLoadDialogArgs)data;
            this.CountryCode = args.CountryCode;

            // These three flags are copied as they are; nothing else in this method reads them.
            this.AllowCpeEdit = args.AllowCpeEdit;
            this.AllowWindCoefficientEdit = args.AllowWindCoefficientEdit;
            this.AllowWsupEdit = args.AllowWsupEdit;

            // Defaults are assigned before SetModel runs, so any value the model assigns later
            // takes precedence. Country codes without a case here leave both coefficients
            // untouched.
            switch (CountryCode)
            {
                // Default and CZ share the same wall roughness default of 0.235.
                case DataModel.CountryCode.Default:
                    TerrainRoughnessCoefficientWall = 0.235;
                    break;
                case DataModel.CountryCode.CZ:
                    TerrainRoughnessCoefficientWall = 0.235;
                    break;
                // SL sets FieldCoefficient to 0.9 instead of the wall roughness coefficient.
                case DataModel.CountryCode.SL:
                    FieldCoefficient = 0.9;
                    break;
            }

            // Without a model the properties keep their current values plus the country defaults
            // above.
            if (args.Model != null)
                SetModel(args.Model);

            WindLoadDialogArgs windLoadDialogArgs = args;

            // Assigned after SetModel, so the dialog's DefaultWsup always ends up in
            // DefaultBaseWindSpeed, even when a model was loaded.
            DefaultBaseWindSpeed = windLoadDialogArgs.DefaultWsup;

            // Editable and View states use CaseC or CPNET, and the other states use CaseA or
            // CaseB. For example, a model opened in View state with CaseB becomes CaseC, while one
            // opened in another state with CPNET becomes CaseA. Values already valid for the state
            // are kept.
            if (ViewState == ViewState.Editable || ViewState == ViewState.View)
            {
                if (ExternalPressureMethod == RadioButtonZoneData.CaseA || ExternalPressureMethod == RadioButtonZoneData.CaseB)
                {
                    ExternalPressureMethod = RadioButtonZoneData.CaseC;
                }
            }
            else if (ExternalPressureMethod == RadioButtonZoneData.CaseC || ExternalPressureMethod == RadioButtonZoneData.CPNET)
            {
                ExternalPressureMethod = RadioButtonZoneData.CaseA;
            }

            // Issued once, after all the assignments above have finished.
            NotifyOfPropertyChanges(() => GetModel());
        }

        /// <summary>
        /// Null means the dialog was cancelled. Otherwise the caller gets the model built by
        /// GetModel from the current property values.
        /// </summary>
        public object GetResult()
        {
            if (DialogResult)
            {
                return GetModel();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Maps a roof type to a resource key and looks up its text. Roof types without a case skip
        /// the lookup and return the enum name itself.
        /// </summary>
        public static string GetFormatedRoofType(RadioButtonsRoofType roofType)
        {
            string key_text = "";
            switch (roofType)
            {
                case RadioButtonsRoofType.FlatRoof:
                    key_text = "FlatRoof";
                    break;
                // The enum names and resource keys differ here: SaddleRoof reads the GableRoof
                // text, SingleMonopitch the leeside mono-pitch text and DoublePitch the windward
                // mono-pitch text.
                case RadioButtonsRoofType.SaddleRoof:
                    key_text = "GableRoof";
                    break;
                case RadioButtonsRoofType.SingleMonopitch:
                    key_text = "MonoPitchRoofWithRidgeOnLeeside";
                    break;
                case RadioButtonsRoofType.DoublePitch:
                    key_text = "MonoPitchRoofWithRidgeOnWindward";
                    break;
                case RadioButtonsRoofType.Hipped:
                    key_text = "HippedRoof";
                    break;
                case RadioButtonsRoofType.Pyramid:
                    key_text = "PyramidalRoof";
                    break;
                case RadioButtonsRoofType.Conical:
                    key_text = "ConicalRoof";
                    break;
                case RadioButtonsRoofType.StandingSeamMetalRoof:
                    key_text = "StandingSeamMetalRoof";
                    break;
                default:
                    return roofType.ToString();
            }

            // The lookup uses the invariant culture, so the current UI culture does not change the
            // text returned.
            return ResourcesHelper.GetResourceManager().GetString(key_text, CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// This module supplies no combination data, so callers always receive null.
        /// </summary>
        public override DataModel.CombinationsAndLoadCases GetCombinationData()
        {
            return null;
        }

        /// <summary>
        /// Left empty: there are no combination settings to apply for this module.
        /// </summary>
        public override void CombinationSettings()
        {
        }

        /// <summary>
        /// Index of the current navigator view. Like every property below, the setter returns early
        /// on an equal value, so Set is called only for a real change.
        /// </summary>
        public int CurrentNavigatorViewModelId
        {
            get => selectedIndex;

            set
            {
                if (selectedIndex == value)
                    return;

                var b = Set(nameof(CurrentNavigatorViewModelId), ref selectedIndex, value);
            }
        }

        /// <summary>
        /// Altitude reads and writes the field basicWindSpeed. Comparisons use ==, so assigning NaN
        /// over NaN still reaches Set, because NaN never equals itself.
        /// </summary>
        public double Altitude
        {
            get => basicWindSpeed;

            set
            {
                if (basicWindSpeed == value)
                    return;

                var b = Set(nameof(Altitude), ref basicWindSpeed, value);
            }
        }

        /// <summary>
        /// Filled by OnOpen from the dialog's DefaultWsup and stored in roofPitch.
        /// </summary>
        public double DefaultBaseWindSpeed
        {
            get => roofPitch;

            set
            {
                if (roofPitch == value)
                    return;

                var b = Set(nameof(DefaultBaseWindSpeed), ref roofPitch, value);
            }
        }

        /// <summary>
        /// The base wind speed in use, stored in wallHeight and kept separate from
        /// DefaultBaseWindSpeed.
        /// </summary>
        public double BaseWindSpeed
        {
            get => wallHeight;

            set
            {
                if (wallHeight == value)
                    return;

                var b = Set(nameof(BaseWindSpeed), ref wallHeight, value);
            }
        }

        /// <summary>
        /// Stored in eaveHeight and compared with exact double equality.
        /// </summary>
        public double WindDirectionCoefficient
        {
            get => eaveHeight;

            set
            {
                if (eaveHeight == value)
                    return;

                var b = Set(nameof(WindDirectionCoefficient), ref eaveHeight, value);
            }
        }

        public double SeasonCoefficient
        {
            get => ridgeHeight;

            set
            {
                if (ridgeHeight == value)
                    return;

                var b = Set(nameof(SeasonCoefficient), ref ridgeHeight, value);
            }
        }

        /// <summary>
        /// Stored in buildingLength; setting it to the same value is ignored.
        /// </summary>
        public double OrographyCoefficient
        {
            get => buildingLength;

            set
            {
                if (buildingLength == value)
                    return;

                var b = Set(nameof(OrographyCoefficient), ref buildingLength, value);
            }
        }

        /// <summary>
        /// The reference heights that follow each use their own field: buildingWidth, spanLength,
        /// overhangLength and shelterFactor.
        /// </summary>
        public double RefHeightRidgeAndAtic
        {
            get => buildingWidth;
            set
            {
                if (buildingWidth == value)
                    return;

                var b = Set(nameof(RefHeightRidgeAndAtic), ref buildingWidth, value);
            }
        }

        public double RefHeightRidge
        {
            get => spanLength;
            set
            {
                if (spanLength == value)
                    return;

                var b = Set(nameof(RefHeightRidge), ref spanLength, value);
            }
        }

        public double RefHeightWall
        {
            get => overhangLength;
            set
            {
                if (overhangLength == value)
                    return;

                var b = Set(nameof(RefHeightWall), ref overhangLength, value);
            }
        }

        public double RefHeightShiel
        {
            get => shelterFactor;
            set
            {
                if (shelterFactor == value)
                    return;

                var b = Set(nameof(RefHeightShiel), ref shelterFactor, value);
            }
        }

        /// <summary>
        /// The enum is compared by value, so reselecting the same terrain type raises nothing.
        /// </summary>
        public TypeTerrain TTerrain
        {
            get => terrainType;
            set
            {
                if (terrainType == value)
                    return;

                var b = Set(nameof(TTerrain), ref terrainType, value);
            }
        }

        /// <summary>
        /// This is the value GetFormatedRoofType turns into display text. It is stored in
        /// roofTypeSelection.
        /// </summary>
        public RadioButtonsRoofType RoofType
        {
            get => roofTypeSelection;

            set
            {
                if (roofTypeSelection == value)
                    return;

                var b = Set(nameof(RoofType), ref roofTypeSelection, value);
            }
        }

        public RadioButtonsMultiSpanRoof SpanType
        {
            get => multiSpanSelection;

            set
            {
                if (multiSpanSelection == value)
                    return;

                var b = Set(nameof(SpanType), ref multiSpanSelection, value);
            }
        }

        /// <summary>
        /// Stored in isMultiSpan; only a real change between true and false is passed on to Set.
        /// </summary>
        public bool CpnetShow
        {
            get => isMultiSpan;
            set
            {
                if (isMultiSpan == value)
                    return;

                var b = Set(nameof(CpnetShow), ref isMultiSpan, value);
            }
        }

        public bool DisableMultispan
        {
            get => isTerrainCategoryVisible;
            set
            {
                if (isTerrainCategoryVisible == value)
                    return;

                var b = Set(nameof(DisableMultispan), ref isTerrainCategoryVisible, value);
            }
        }

        public bool DisableEvlatraOverhang
        {
            get => isRoofPitchVisible;
            set
            {
                if (isRoofPitchVisible == value)
                    return;

                var b = Set(nameof(DisableEvlatraOverhang), ref isRoofPitchVisible, value);
            }
        }

        /// <summary>
        /// Reference-typed, so the check uses object.Equals: two nulls count as equal, and
        /// otherwise the Terrain type's own Equals decides.
        /// </summary>
        public Terrain terrain
        {
            get => currentTerrain;
            set
            {
                if (object.Equals(currentTerrain, value))
                    return;

                var b = Set(nameof(terrain), ref currentTerrain, value);
            }
        }

        public double TerrainRoughnessCoefficientRoof
        {
            get => terrainFactor;
            set
            {
                if (terrainFactor == value)
                    return;

                var b = Set(nameof(TerrainRoughnessCoefficientRoof), ref terrainFactor, value);
            }
        }

        /// <summary>
        /// OnOpen sets this to 0.235 for the Default and CZ country codes. Stored in regionFactor.
        /// </summary>
        public double TerrainRoughnessCoefficientWall
        {
            get => regionFactor;
            set
            {
                if (regionFactor == value)
                    return;

                var b = Set(nameof(TerrainRoughnessCoefficientWall), ref regionFactor, value);
            }
        }

        public double TerrainRoughnessCoefficientShield
        {
            get => directionFactor;
            set
            {
                if (directionFactor == value)
                    return;

                var b = Set(nameof(TerrainRoughnessCoefficientShield), ref directionFactor, value);
            }
        }

        public double TerrainRoughnessCoefficientAtic
        {
            get => topographyFactor;
            set
            {
                if (topographyFactor == value)
                    return;

                var b = Set(nameof(TerrainRoughnessCoefficientAtic), ref topographyFactor, value);
            }
        }

        public double TerrainRoughnessCoefficientAticWall
        {
            get => gustFactor;
            set
            {
                if (gustFactor == value)
                    return;

                var b = Set(nameof(TerrainRoughnessCoefficientAticWall), ref gustFactor, value);
            }
        }

        /// <summary>
        /// OnOpen sets this to 0.9 for the SL country code. Stored in peakPressure.
        /// </summary>
        public double FieldCoefficient
        {
            get => peakPressure;
            set
            {
                if (peakPressure == value)
                    return;

                var b = Set(nameof(FieldCoefficient), ref peakPressure, value);
            }
        }

        /// <summary>
        /// The average wind speeds for roof, wall, shield, attic and attic wall each have their own
        /// field, from internalPressure through velocityPressure.
        /// </summary>
        public double AverageWindSpeedRoof
        {
            get => internalPressure;
            set
            {
                if (internalPressure == value)
                    return;

                var b = Set(nameof(AverageWindSpeedRoof), ref internalPressure, value);
            }
        }

        public double AverageWindSpeedWall
        {
            get => externalPressure;
            set
            {
                if (externalPressure == value)
                    return;

                var b = Set(nameof(AverageWindSpeedWall), ref externalPressure, value);
            }
        }

        public double AverageWindSpeedShield
        {
            get => netPressure;
            set
            {
                if (netPressure == value)
                    return;

                var b = Set(nameof(AverageWindSpeedShield), ref netPressure, value);
            }
        }

        public double AverageWindSpeedAtic
        {
            get => dynamicPressure;
            set
            {
                if (dynamicPressure == value)
                    return;

                var b = Set(nameof(AverageWindSpeedAtic), ref dynamicPressure, value);
            }
        }

        public double AverageWindSpeedAticWall
        {
            get => velocityPressure;
            set
            {
                if (velocityPressure == value)
                    return;

                var b = Set(nameof(AverageWindSpeedAticWall), ref velocityPressure, value);
            }
        }

        /// <summary>
        /// The turbulence intensities follow the same pattern, with backing fields
        /// turbulenceFactor, exposureFactor and then the first, second and third span coefficient
        /// fields.
        /// </summary>
        public double TurbulenceIntensityRoof
        {
            get => turbulenceFactor;
            set
            {
                if (turbulenceFactor == value)
                    return;

                var b = Set(nameof(TurbulenceIntensityRoof), ref turbulenceFactor, value);
            }
        }

        public double TurbulenceIntensityWall
        {
            get => exposureFactor;
            set
            {
                if (exposureFactor == value)
                    return;

                var b = Set(nameof(TurbulenceIntensityWall), ref exposureFactor, value);
            }
        }

        public double TurbulenceIntensityShield
        {
            get => firstSpanCoefficient;
            set
            {
                if (firstSpanCoefficient == value)
                    return;

                var b = Set(nameof(TurbulenceIntensityShield), ref firstSpanCoefficient, value);
            }
        }

        public double TurbulenceIntensityAtic
        {
            get => secondSpanCoefficient;
            set
            {
                if (secondSpanCoefficient == value)
                    return;

                var b = Set(nameof(TurbulenceIntensityAtic), ref secondSpanCoefficient, value);
            }
        }

        /// <summary>
        /// This is the last property in the set and is stored in thirdSpanCoefficient.
        /// </summary>
        public double TurbulenceIntensityAticWall
        {
            get => thirdSpanCoefficient;
            set
            {
                if (thirdSpanCoefficient == value)
                    return;

                var b = Set(nameof(TurbulenceIntensityAticWall), ref thirdSpanCoefficient, value);
            }
        }
    }
}
