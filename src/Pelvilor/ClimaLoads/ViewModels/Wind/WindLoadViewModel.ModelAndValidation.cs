/*
 * Moves data between a WindLoad model and this view model's backing fields, shows a zoomable
 * country picture, and holds the input checks for wind load values. SetModel keeps a reference to
 * the given model and copies its properties into fields. GetModel writes those same
 * field-to-property pairs back into that instance, so the two methods must be changed together.
 * ShowCountryImage opens a modal dialog with a picture chosen by CountryCode. The nested
 * ValidationContext has one method per check; each reads a view model property, compares it with a
 * bound and stores any message in errorMessage, which the caller reads afterwards.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using Microsoft.Win32;
using App;
using Pelvilor.CalcController;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Page = System.Windows.Controls.Page;
using ResResources = Pelvilor.Resources.Properties.Resources;


namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// View model for Wind loads.
    /// </summary>
    public partial class WindLoadViewModel : ModuleViewModel<WindLoad>, IDialogWindowViewModel
    {
        /// <inheritdoc />
        public override void SetModel(WindLoad model)
        {
            // Null is rejected before any field is assigned, so a failed call leaves the previous
            // model reference and field values as they were.
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // Keeping this reference lets GetModel later write back into the same WindLoad
            // instance rather than a new one.
            this.model = model;
            selectedIndex = model.CurrentNavigatorViewModelId;
            // Each backing field takes the model property on its line, whatever the names suggest;
            // GetModel uses exactly these pairs in reverse, so a field read here from one property
            // must be written there to that same property, or values shift to other properties on
            // a load and save round trip.
            basicWindSpeed = model.Altitude;
            roofPitch = model.DefaultBaseWindSpeed;
            wallHeight = model.BaseWindSpeed;
            eaveHeight = model.WindDirectionCoefficient;
            ridgeHeight = model.SeasonCoefficient;
            buildingLength = model.OrographyCoefficient;
            buildingWidth = model.RefHeightRidgeAndAtic;

            spanLength = model.RefHeightRidge;
            overhangLength = model.RefHeightWall;
            shelterFactor = model.RefHeightShiel;
            terrainType = model.TTerrain;

            roofTypeSelection = model.RoofType;
            multiSpanSelection = model.SpanType;

            isMultiSpan = model.CpnetShow;
            isTerrainCategoryVisible = model.DisableMultispan;
            isRoofPitchVisible = model.DisableEvlatraOverhang;
            currentTerrain = model.terrain;

            terrainFactor = model.TerrainRoughnessCoefficientRoof;
            regionFactor = model.TerrainRoughnessCoefficientWall;
            directionFactor = model.TerrainRoughnessCoefficientShield;
            topographyFactor = model.TerrainRoughnessCoefficientAtic;
            gustFactor = model.TerrainRoughnessCoefficientAticWall;
            peakPressure = model.FieldCoefficient;
         
            internalPressure = model.AverageWindSpeedRoof;
            externalPressure = model.AverageWindSpeedWall;
            netPressure = model.AverageWindSpeedShield;
            dynamicPressure = model.AverageWindSpeedAtic;
            velocityPressure = model.AverageWindSpeedAticWall;

            turbulenceFactor = model.TurbulenceIntensityRoof;
            exposureFactor = model.TurbulenceIntensityWall;
            firstSpanCoefficient = model.TurbulenceIntensityShield;
            secondSpanCoefficient = model.TurbulenceIntensityAtic;
            thirdSpanCoefficient = model.TurbulenceIntensityAticWall;

            pressureCoefficientA = model.MaximumDynamicPressureRoof;
            pressureCoefficientB = model.MaximumDynamicPressureWall;
            pressureCoefficientC = model.MaximumDynamicPressureShield;
            pressureCoefficientD = model.MaximumDynamicPressureAtic;
            zoneAreaFactor = model.MaximumDynamicPressureAticWall;

            zoneWidth = model.WideD;
            zoneLength = model.LengthB;
            zoneHeight = model.HeightAtic;
            windwardCoefficient = model.AngleAlpha;
            leewardCoefficient = model.AngleAlpha1;
            sideCoefficient = model.AngleAlpha2;
            roofCoefficient = model.HeightArc;
            frictionCoefficient = model.RadiusArc;
            correctionFactor = model.HeightWallToArc;
            shapeFactor = model.CpiInternalPressure;
            sizeFactor = model.CpiInternalSuction;

            regionResults = model.RegionResults;

            altitudeFactor = model.WideWallD;
            topographicFactor = model.LengthWallB;
            densityFactor = model.CpiWallInternalPressure;
            gustResponseFactor = model.CpiWallInternalSuction;

            dynamicResponseFactor = model.HeightH1;
            terrainRoughness = model.HeightH2;
            shelterFactorResult = model.Phi;

            shelterSelection= model.ShelterSettings;
            overhangSelection = model.SelectedRoofOverhang;
            gutterOverhangSelection = model.SelectedWallOverhang;
            gutterOverhangLength = model.LengthOverhang;
            gutterOverhangResult = model.GrutterOverhang;
            atticSelection = model.SelectedAtic;
            atticHeight = model.AticPressureA;
            atticWidth = model.AticPressureB;
            atticLength = model.AticPressureC;
            atticPitch = model.AticPressureD;
            evlatraOutput = model.Evlatra;
            zoneType = model.SelectedZoneLongitudinal;
            zoneTypeSecondary = model.SelectedZoneCross;

            zoneSelection = model.ZoneData;

            isZoneVisible = model.PrintRoofCpe;
            isShelterVisible = model.PrintRoofCpi;
            isOverhangVisible = model.PrintRoofW10;
            isAticVisible = model.PrintWallCpe;
            isGutterVisible = model.PrintWallCpi;
            isCalculated = model.PrintWallW10;

            isValid = model.PrintOverhang;
            isExported = model.PrintAtic;

            buildingGroup = model.BuildingGroup;
            buildingGroupUserValue = model.BuildingGroupUserValue;
            meteorologicalParameter = model.MeteorologicalParameter;
            buildingClass = model.BuildingClass;

            isOpenBuilding = model.UseReduction;

            factorS20Roof = model.FactorS20Roof;
            factorS290Roof = model.FactorS290Roof;
            eaveOverhang = model.FactorS3Roof;
            charakteristicVelocityVk0Roof = model.CharakteristicVelocityVk0Roof;
            charakteristicVelocityVk90Roof = model.CharakteristicVelocityVk90Roof;        
            dynamicWindPressureq0Roof = model.DynamicWindPressureq0Roof;
            dynamicWindPressureq90Roof = model.DynamicWindPressureq90Roof;


            factorS20Gable = model.FactorS20Gable;
            factorS290Gable = model.FactorS290Gable;
            factorS3Gable = model.FactorS3Gable;
            charakteristicVelocityVk0Gable = model.CharakteristicVelocityVk0Gable;
            charakteristicVelocityVk90Gable = model.CharakteristicVelocityVk90Gable;
            dynamicWindPressureq0Gable = model.DynamicWindPressureq0Gable;
            dragCoefficient = model.DynamicWindPressureq90Gable;


            factorS20Wall = model.FactorS20Wall;
            factorS290Wall = model.FactorS290Wall;
            factorS3Wall = model.FactorS3Wall;
            charakteristicVelocityVk0Wall = model.CharakteristicVelocityVk0Wall;
            charakteristicVelocityVk90Wall = model.CharakteristicVelocityVk90Wall;
            dynamicWindPressureq0Wall = model.DynamicWindPressureq0Wall;
            dynamicWindPressureq90Wall = model.DynamicWindPressureq90Wall;
      
            isDynamicAnalysis = model.IsError;

            projectNote = model.ProjectNote;

            windModel = model.WindModelBR;

            SetCountryCode(model.CountryCode);

            // Fields were assigned directly, which raises no per-property notifications, so one
            // notification for all properties is raised only after the whole model, including the
            // country code, has been applied and bindings see a consistent set of values.
            RaiseAllPropertiesChanged();
        }

/// <inheritdoc />
public override ICheckResults GetResults()
{
    return null;
}

/// <inheritdoc />
public override void SetResults(ICheckResults results)
{

}




        /// <inheritdoc />
public override WindLoad GetModel()
{
    // GetModel may run before SetModel; a new WindLoad is then created, filled entirely from the
    // current fields and kept in model, so later calls update that same object.
    if (model == null)
    {
        model = new WindLoad();
    }

    // These assignments mirror SetModel pair for pair; a field added or repaired in one list must
    // be handled the same way in the other.
    model.CurrentNavigatorViewModelId = selectedIndex;

    model.Altitude = basicWindSpeed;
    model.DefaultBaseWindSpeed = roofPitch;
    model.BaseWindSpeed = wallHeight;
    model.WindDirectionCoefficient = eaveHeight;
    model.SeasonCoefficient = ridgeHeight;
    model.OrographyCoefficient = buildingLength;
    model.RefHeightRidgeAndAtic = buildingWidth;
       
    model.RefHeightRidge = spanLength;
    model.RefHeightWall = overhangLength;
    model.RefHeightShiel = shelterFactor;
    model.TTerrain = terrainType;

    model.RoofType = roofTypeSelection;
    model.SpanType = multiSpanSelection;

    model.CpnetShow = isMultiSpan;
    model.DisableMultispan = isTerrainCategoryVisible;
    model.DisableEvlatraOverhang = isRoofPitchVisible;
    model.terrain = currentTerrain;

    model.TerrainRoughnessCoefficientRoof = terrainFactor;
    model.TerrainRoughnessCoefficientWall = regionFactor;
    model.TerrainRoughnessCoefficientShield = directionFactor;
    model.TerrainRoughnessCoefficientAtic = topographyFactor;
    model.TerrainRoughnessCoefficientAticWall = gustFactor;
    model.FieldCoefficient = peakPressure;

    model.AverageWindSpeedRoof = internalPressure;
    model.AverageWindSpeedWall = externalPressure;
    model.AverageWindSpeedShield = netPressure;
    model.AverageWindSpeedAtic = dynamicPressure;
    model.AverageWindSpeedAticWall = velocityPressure;

    model.TurbulenceIntensityRoof = turbulenceFactor;
    model.TurbulenceIntensityWall = exposureFactor;
    model.TurbulenceIntensityShield = firstSpanCoefficient;
    model.TurbulenceIntensityAtic = secondSpanCoefficient;
    model.TurbulenceIntensityAticWall = thirdSpanCoefficient;

    model.MaximumDynamicPressureRoof = pressureCoefficientA;
    model.MaximumDynamicPressureWall = pressureCoefficientB;
    model.MaximumDynamicPressureShield = pressureCoefficientC;
    model.MaximumDynamicPressureAtic = pressureCoefficientD;
    model.MaximumDynamicPressureAticWall = zoneAreaFactor;

    model.WideD = zoneWidth;
    model.LengthB = zoneLength;
    model.HeightAtic = zoneHeight;
    model.AngleAlpha = windwardCoefficient;
    model.AngleAlpha1 = leewardCoefficient;
    model.AngleAlpha2 = sideCoefficient;
    model.HeightArc = roofCoefficient;
    model.RadiusArc = frictionCoefficient;
    model.HeightWallToArc = correctionFactor;
    model.CpiInternalPressure = shapeFactor;
    model.CpiInternalSuction = sizeFactor;

    model.RegionResults = regionResults;

    model.WideWallD = altitudeFactor;
    model.LengthWallB = topographicFactor;
    model.CpiWallInternalPressure = densityFactor;
    model.CpiWallInternalSuction = gustResponseFactor;

    model.HeightH1 = dynamicResponseFactor;
    model.HeightH2 = terrainRoughness;
    model.Phi = shelterFactorResult;

    model.ShelterSettings = shelterSelection;
    model.SelectedRoofOverhang = overhangSelection;
    model.SelectedWallOverhang = gutterOverhangSelection;
    model.LengthOverhang = gutterOverhangLength;
    model.GrutterOverhang = gutterOverhangResult;
    model.SelectedAtic = atticSelection;
    model.AticPressureA = atticHeight;
    model.AticPressureB = atticWidth;
    model.AticPressureC = atticLength;
    model.AticPressureD = atticPitch;
    model.Evlatra = evlatraOutput;
    model.SelectedZoneLongitudinal = zoneType;
    model.SelectedZoneCross = zoneTypeSecondary;

    model.ZoneData = zoneSelection;

    model.PrintRoofCpe = isZoneVisible;
    model.PrintRoofCpi = isShelterVisible;
    model.PrintRoofW10 = isOverhangVisible;
    model.PrintWallCpe = isAticVisible;
    model.PrintWallCpi = isGutterVisible;
    model.PrintWallW10 = isCalculated;

    model.PrintOverhang = isValid;
    model.PrintAtic = isExported;

    model.BuildingGroup = buildingGroup;
    model.BuildingGroupUserValue = buildingGroupUserValue;
    model.MeteorologicalParameter = meteorologicalParameter;
    model.BuildingClass = buildingClass;

    model.UseReduction = isOpenBuilding;

    model.FactorS20Roof = factorS20Roof;
    model.FactorS290Roof = factorS290Roof;
    model.FactorS3Roof = eaveOverhang;
    model.CharakteristicVelocityVk0Roof = charakteristicVelocityVk0Roof;
    model.CharakteristicVelocityVk90Roof = charakteristicVelocityVk90Roof;
    model.DynamicWindPressureq0Roof = dynamicWindPressureq0Roof;
    model.DynamicWindPressureq90Roof = dynamicWindPressureq90Roof;


    model.FactorS20Gable = factorS20Gable;
    model.FactorS290Gable = factorS290Gable;
    model.FactorS3Gable = factorS3Gable;
    model.CharakteristicVelocityVk0Gable = charakteristicVelocityVk0Gable;
    model.CharakteristicVelocityVk90Gable = charakteristicVelocityVk90Gable;
    model.DynamicWindPressureq0Gable = dynamicWindPressureq0Gable;
    model.DynamicWindPressureq90Gable = dragCoefficient;


    model.FactorS20Wall = factorS20Wall;
    model.FactorS290Wall = factorS290Wall;
    model.FactorS3Wall = factorS3Wall;
    model.CharakteristicVelocityVk0Wall = charakteristicVelocityVk0Wall;
    model.CharakteristicVelocityVk90Wall = charakteristicVelocityVk90Wall;
    model.DynamicWindPressureq0Wall = dynamicWindPressureq0Wall;
    model.DynamicWindPressureq90Wall = dynamicWindPressureq90Wall;


    model.IsError = isDynamicAnalysis;
    model.ProjectNote = projectNote;

    model.WindModelBR = windModel;


    // The country code is read back through GetCountryCode, the counterpart of the SetCountryCode
    // call in SetModel.
    model.CountryCode = GetCountryCode();

    // The returned object is the instance held in model, so a caller keeping it sees the values
    // written by later GetModel calls.
    return model;
}

private void ShowCountryImage()
{
    // The scale starts at 1, unscaled, for each call and is captured by the wheel handler's
    // closure, so it persists across wheel events for as long as this image exists.
    double imgScale = 1;
    // For the Br country code no picture is shown and the method returns without opening a dialog.
    if (CountryCode != CountryCode.Br)
    {
        // The folder is the country code enum name in lower case, so a member named Xy resolves to
        // Shield/xy/pic_5.png in the ClimaLoads assembly; ClipToBounds keeps the enlarged picture
        // from drawing outside its own area.
        var imgSchema = new Image { Source = new BitmapImage(new Uri("/ClimaLoads;component/Resources/Images/Shield/" + CountryCode.ToString().ToLower() + "/pic_5.png", UriKind.Relative)), ClipToBounds = true };
        imgSchema.MouseWheel += (o, args) =>
         {
             var position = args.GetPosition(imgSchema);

             // Only the sign of Delta counts, so each wheel event changes the scale by exactly 0.2
             // however far the wheel turned; from 1, two events up give 1.4 and one event down
             // then gives 1.2.
             double delta = args.Delta > 0 ? 0.2 : -0.2;
             imgScale += delta;
             // The image is scaled by imgScale, centred on the cursor position so that the point
             // under the mouse stays in place.
             var matrix = Matrix.Identity;
             // The matrix is rebuilt from identity on every event and the transform is replaced,
             // not combined with the previous one, so the rendered scale always equals imgScale
             // while the centre follows the latest cursor position.
             matrix.ScaleAt(imgScale, imgScale, position.X, position.Y);
             imgSchema.RenderTransform = new MatrixTransform(matrix);
         };

        // The dialog is scalable, hides its status bar and offers only an OK button; ShowDialog
        // blocks the caller until the user closes it.
        var dialogWindow = new DialogWindow(isScalable: true, isStatusBarVisible: false)
        {
            Button = System.Windows.MessageBoxButton.OK,
            Content = imgSchema
        };

        dialogWindow.ShowDialog();
    }
}

        private sealed partial class ValidationContext
        {
            /// <summary>
            /// Shared state for the checks below: minValue holds the bound of the most recent
            /// minimum check so it can be placed into the message, and the range checks do not
            /// change it.
            /// </summary>
            public double minValue;
            /// <summary>
            /// Minimum and non-negative checks write this only when they fail and otherwise keep
            /// what was there, while range checks always overwrite it with the validator's result.
            /// </summary>
            public string errorMessage;
            /// <summary>
            /// Every check reads its value through this reference, so it must be set before any
            /// check is called or the property access throws a NullReferenceException.
            /// </summary>
            public WindLoadViewModel viewModel;

            internal void ValidateNotNegative1()
            {
                minValue = 0;
                // The value fails only when it is below minValue by more than DeltaLength, so tiny
                // rounding errors just under the bound still pass; with minValue 0, a value of
                // minus half of DeltaLength is accepted.
                if (viewModel.DefaultBaseWindSpeed < minValue - DeltaLength)
                {
                    // On failure the bound is formatted into the shared message text; a passing
                    // value returns without touching errorMessage.
                    errorMessage = string.Format(ResResources.ErrMsgValueIsLessThan, minValue, string.Empty);
                }
            }

            internal void ValidateMinimum1()
            {
                // A bound of 0.01 rather than 0 means SeasonCoefficient equal to 0 fails whenever
                // DeltaLength is smaller than 0.01.
                minValue = 0.01;
                if (viewModel.SeasonCoefficient < minValue - DeltaLength)
                {
                    errorMessage = string.Format(ResResources.ErrMsgValueIsLessThan, minValue, string.Empty);
                }
            }

            internal void ValidateMinimum2()
            {
                // Same 0.01 minimum and tolerance as the previous check, applied to
                // WindDirectionCoefficient.
                minValue = 0.01;
                if (viewModel.WindDirectionCoefficient < minValue - DeltaLength)
                {
                    errorMessage = string.Format(ResResources.ErrMsgValueIsLessThan, minValue, string.Empty);
                }
            }

            internal void ValidateMinimum3()
            {
                // Same 0.01 minimum and tolerance, applied to OrographyCoefficient.
                minValue = 0.01;
                if (viewModel.OrographyCoefficient < minValue - DeltaLength)
                {
                    errorMessage = string.Format(ResResources.ErrMsgValueIsLessThan, minValue, string.Empty);
                }
            }

            internal void ValidateRange1()
            {
                // RefHeightRidge must lie between 0 and 50 within DeltaLength; the validator's
                // return value replaces errorMessage unconditionally, so any message left by an
                // earlier check in this context is overwritten.
                errorMessage = ViewModelBase.Validator.ValidateMinMaxValue(viewModel.RefHeightRidge, 0, 50, DeltaLength);
            }

            internal void ValidateRange2()
            {
                // RefHeightShiel uses the same 0 to 50 bounds and tolerance as RefHeightRidge.
                errorMessage = ViewModelBase.Validator.ValidateMinMaxValue(viewModel.RefHeightShiel, 0, 50, DeltaLength);
            }

            internal void ValidateRange3()
            {
                // RefHeightWall uses the same 0 to 50 bounds and tolerance as RefHeightRidge.
                errorMessage = ViewModelBase.Validator.ValidateMinMaxValue(viewModel.RefHeightWall, 0, 50, DeltaLength);
            }

            internal void ValidateRange4()
            {
                // HeightAtic has its own narrower range of 0.15 to 5, so a value of 0 fails here
                // even though the other heights accept it.
                errorMessage = ViewModelBase.Validator.ValidateMinMaxValue(viewModel.HeightAtic, 0.15, 5, DeltaLength);
            }

            internal void ValidateNotNegative2()
            {
                minValue = 0;
                // WideD may be zero but not negative beyond the DeltaLength tolerance.
                if (viewModel.WideD < minValue - DeltaLength)
                {
                    errorMessage = string.Format(ResResources.ErrMsgValueIsLessThan, minValue, string.Empty);
                }
            }

            internal void ValidateNotNegative3()
            {
                minValue = 0;
                // LengthB may be zero but not negative beyond the DeltaLength tolerance.
                if (viewModel.LengthB < minValue - DeltaLength)
                {
                    errorMessage = string.Format(ResResources.ErrMsgValueIsLessThan, minValue, string.Empty);
                }
            }

            internal void ValidateNotNegative4()
            {
                minValue = 0;
                // HeightArc may be zero but not negative; ValidateArcHeight separately compares it
                // with WideWallD.
                if (viewModel.HeightArc < minValue - DeltaLength)
                {
                    errorMessage = string.Format(ResResources.ErrMsgValueIsLessThan, minValue, string.Empty);
                }
            }

            internal void ValidateFraction()
            {
                // Phi must lie between 0 and 1 within DeltaLength; as with the other range checks,
                // the result always replaces errorMessage.
                errorMessage = ViewModelBase.Validator.ValidateMinMaxValue(viewModel.Phi, 0, 1, DeltaLength);
            }

            internal void ValidateArcHeight()
            {
                // For any other roof type this check does nothing and leaves errorMessage
                // unchanged.
                if (viewModel.RoofType == RadioButtonsRoofType.ArchedRoof)
                {
                    // No DeltaLength tolerance is applied here: with HeightArc 6, a WideWallD of
                    // 10 fails because 10 is below 12, while a WideWallD of exactly 12 passes.
                    if (viewModel.WideWallD < 2 * viewModel.HeightArc)
                    {
                        // Unlike the other checks, this message is a fixed text from the
                        // ClimaLoads project resources rather than a formatted message from the
                        // shared resources.
                        errorMessage = Pelvilor.ClimaLoads.Properties.Resources.WL_ArchNotCorrect;
                    }
                }
            }
        }
    }
}
