/*
 * Builds the wind-load report, picks the small roof preview, runs the wind pressure chain and
 * draws the preview canvases for the view-model. PrintReport clears some print flags by
 * classification and shows a settings dialog. On OK it reads the checkboxes back into the
 * view-model's print flags and writes them, with model values, as report columns before handing
 * the built file to ShowReport. ChangeSmallModel maps RoofType and the sign of AlfaGrad to a
 * preview and its caption. OnCalculate fills the per-height wind fields in a fixed order.
 * OnDrawModel draws only when both plan dimensions are nonzero.
 */
using Prism.Commands;
using Prism.Interactivity.InteractionRequest;
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources.Properties;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Pelvilor.Resources;
using Pelvilor.CalcController.Wind;
using MyToolkit.Mvvm;
using Pelvilor.ClimaLoads.Views.Wind;
using Pelvilor.ClimaLoads.Properties;
using Pelvilor.ClimaLoads.Services;
using PrideZa.Diagnostics;
using Pelvilor.Common.Report;
using App;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadViewModel : ModuleViewModel<DataModel.Wind.WindLoad>, IDialogWindowViewModel
    {
        internal virtual void PrintReport()
        {
           
            // The flags below are set on this model before it becomes the settings view's
            // DataContext, so the view is built from the already reduced set.
            var vm = GetModel();

            // The two tests nest: classification 6 passes only the first (6 <= 8) and clears
            // PrintAtic and PrintOverhang, while 5 also passes the second and clears all five
            // flags.
            if (GetLrfdCodeClassification() <= 8)
            {
                vm.PrintAtic = false;
                vm.PrintOverhang = false;
            }
            if (GetLrfdCodeClassification() <= 5)
            {
                vm.PrintWallCpe = false;
                vm.PrintWallCpi = false ;
                vm.PrintWallW10 = false;
            }
            // The same culture from GetReportCulture is used for this dialog and later for the
            // report builder.
            var view = new PrintSettingView() { DataContext = vm };
            var cul = GetReportCulture();
            ResourcesChanger.ChangeCulture(view, cul);
            DialogWindow han = new DialogWindow(true, false)
            {
                Title = Pelvilor.Resources.Properties.Resources.PrintSetting,
                Button = MessageBoxButton.OK,
                Content = view
            };

            // Only a true result builds a report; false or null leaves everything as it was apart
            // from the flags cleared above.
            if (han.ShowDialog() == true)
            {
                SetExecutedState(ActionType.Calculate);
                // Content is the view assigned above, so the cast yields that same dialog view.
                var res = han.Content as PrintSettingView;

                // The mapping goes by control name, not by order: printOption10 feeds
                // PrintWallCpe, printOption2 feeds PrintWallW10, and printOption4 feeds
                // PrintOverhang. IsChecked is a nullable bool, so .Value needs every box to hold
                // true or false and throws on null.
                PrintWallCpe = res.printOption10.IsChecked.Value;
                PrintWallCpi = res.printOption9.IsChecked.Value;
                PrintWallW10 = res.printOption2.IsChecked.Value;
                PrintOverhang = res.printOption4.IsChecked.Value;
                PrintAtic = res.printOption5.IsChecked.Value;
                PrintRoofCpe = res.printOption6.IsChecked.Value;
                PrintRoofCpi = res.printOption7.IsChecked.Value;
                PrintRoofW10 = res.printOption8.IsChecked.Value;


                // The report is written into the project's working directory under the file name
                // held in the Report_xlsx resource.
                string filePath = Path.Combine(GetProjectItem().WorkingDir, ClimaLoads.Properties.Resources.Report_xlsx);
                var excelWorker = new Holders.WindLoadReportBuilder(filePath, GetReportCulture());
                // The builder takes its drawings from GetReportCanvases at this point, before any
                // columns are added.
                excelWorker.Canvases = GetReportCanvases();

                // Each entry pairs a resource text with a value. These eight carry the print flags
                // just read from the dialog, in the same order as the assignments above.
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.PrintWallCpe, PrintWallCpe);
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.PrintWallCpi, PrintWallCpi);
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.PrintWallW10, PrintWallW10);
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.PrintOverhang, PrintOverhang);
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.PrintAtic, PrintAtic);
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.PrintRoofCpe, PrintRoofCpe);
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.PrintRoofCpi, PrintRoofCpi);
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.PrintRoofW10, PrintRoofW10);

                // The remaining columns take their values from the view-model's getters at the
                // moment the report is built.
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.ColComplementWall, GetComplementWall());
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.РееСat, GetKatCategory());
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.ColBaseWindSpeedCol, GetMaxBaseWindSpeed());
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.ИндексРегионуCol, GetWindRegion());
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.ТипРегионаCol, GetTerainLit());
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.WideCol, GetWideSize());
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.LengthCol, GetLengthSize());
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.Hs2Col, GetMaxHeightBase());
                excelWorker.Columns.Add(ClimaLoads.Properties.Resources.KzCol, GetMaxTerrainCoef());

                // ProjectItem is used when set; otherwise base.ProjectItem supplies the project
                // that gives the user and project information.
                var project = ProjectItem ?? base.ProjectItem;
                var userInformation = project.GetUserInfo();
                var projectInformation = project.GetProjectInfo(ProjectController);
                // BuildReport receives a fresh GetModel() result together with both information
                // objects and returns the path that is passed to ShowReport.
                string path = excelWorker.BuildReport(GetModel(), userInformation, project.Info, projectInformation);
                System.Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>> generator =
                    (reportDate, reportActionType, action) =>
                    {
                    };
                var datetimeproject = GetDateTimeForProject(project, userInformation, projectInformation);
                // ShowReport gets the built file path, the current time as the report time, and
                // the generator delegate.
                base.ShowReport(path, DateTime.Now, generator);

                

            }

        }

        /// <summary>
        /// Меняет модель на маленькую половину
        /// </summary>
        protected void ChangeSmallModel()
        {
            // WindCalcRoofTypes is given the current model before any of its preview properties is
            // read in the switch.
            WindCalcRoofTypes.Model = GetModel();

            // Each listed case sets SmallModel and SmallModelDescription together. A RoofType
            // without a case falls to default and leaves both as they were.
            switch (RoofType)
            {
                case RadioButtonsRoofType.None:
                    SmallModel = WindCalcRoofTypes.FlatRoofWithDimension;
                    SmallModelDescription = Pelvilor.Resources.Properties.Resources.FlatRoof;
                    break;

                case RadioButtonsRoofType.FlatRoofAtic:
                    
                    SmallModel = WindCalcRoofTypes.FlatRoofAticWithDimension;
                    SmallModelDescription = Pelvilor.Resources.Properties.Resources.FlatRoofAtic;
                    break;

                case RadioButtonsRoofType.SaddleRoof:
                    // The test here is >= 0, so a flat AlfaGrad of 0 selects the positive saddle
                    // preview.
                    if (AlfaGrad >= 0)
                    {
                        SmallModel = WindCalcRoofTypes.SaddleRoofWithDimensionPositive;
                    }
                    else
                    {
                        SmallModel = WindCalcRoofTypes.SaddleRoofWithDimensionNegative;
                    }
                    SmallModelDescription = Pelvilor.Resources.Properties.Resources.SaddleRoof;
                    break;

                case RadioButtonsRoofType.GableAttic:
                    // The test here is strictly > 0, so AlfaGrad 0 selects
                    // SaddleRoofWithDimensionNegative. This case uses the same SaddleRoof caption
                    // as the case above.
                    if (AlfaGrad > 0)
                    {
                        SmallModel = WindCalcRoofTypes.SaddleRoofWithDimensionPositive;
                    }
                    else
                    {
                        SmallModel = WindCalcRoofTypes.SaddleRoofWithDimensionNegative;
                    }
                    SmallModelDescription = Pelvilor.Resources.Properties.Resources.SaddleRoof;
                    break;

                case RadioButtonsRoofType.Shed:
                    SmallModel = WindCalcRoofTypes.RackRoofWithDimension;
                    SmallModelDescription = Pelvilor.Resources.Properties.Resources.RackRoof;
                    break;

                case RadioButtonsRoofType.ArchedRoof:
                    SmallModel = WindCalcRoofTypes.ArchedRooffWithDimension;
                    SmallModelDescription = Pelvilor.Resources.Properties.Resources.ArchedRoof;
                    break;

                case RadioButtonsRoofType.MonolithArc:

                    // The same strict test applies: AlfaGrad 0 gives
                    // SaddleShedWithDimensionNegative and only values above zero give the positive
                    // variant.
                    if (AlfaGrad > 0)
                    {
                        SmallModel = WindCalcRoofTypes.SaddleShedWithDimensionPositive;
                    }
                    else
                    {
                        SmallModel = WindCalcRoofTypes.SaddleShedWithDimensionNegative;
                    }
                    SmallModelDescription = Pelvilor.Resources.Properties.Resources.SaddleShed;
                    break;
                case RadioButtonsRoofType.NewZenit:
                    SmallModel = WindCalcRoofTypes.CountertopWithDimension;
                    SmallModelDescription = Pelvilor.Resources.Properties.Resources.Countertop;

                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Выполняет расчет значения
        /// </summary>
        protected virtual void OnCalculate()
        {
            // Order matters: roughness and base speed feed the roughness coefficients, those feed
            // the mean speeds and turbulence, and both feed the peak pressures at the end. Each
            // reference height (ridge, wall, shield, parapet roof, parapet top) gets its own set.
            terrain = WindCalcBase.SetTerain(TTerrain);
            // FieldCoefficient depends only on terrain.Z0, so it is computed once and shared by
            // all five reference heights below.
            FieldCoefficient = WindCalcBase.FieldCoefficient(terrain.Z0);
            // One base speed from DefaultBaseWindSpeed and the direction and season coefficients
            // serves every height. A change to any of these inputs needs the whole method rerun.
            BaseWindSpeed =WindCalcBase.BaseWindSpeed(DefaultBaseWindSpeed, WindDirectionCoefficient, SeasonCoefficient);
            // The five roughness values differ only in height: RefHeightRidge, RefHeightWall,
            // RefHeightShiel, RefHeightRidgeAndAtic, and the sum on the last line.
            TerrainRoughnessCoefficientRoof = WindCalcBase.TerrainRoughnessCoefficient(RefHeightRidge, terrain, FieldCoefficient);
            TerrainRoughnessCoefficientWall = WindCalcBase.TerrainRoughnessCoefficient(RefHeightWall, terrain, FieldCoefficient);
            TerrainRoughnessCoefficientShield = WindCalcBase.TerrainRoughnessCoefficient(RefHeightShiel, terrain, FieldCoefficient);
            TerrainRoughnessCoefficientAtic = WindCalcBase.TerrainRoughnessCoefficient(RefHeightRidgeAndAtic, terrain, FieldCoefficient);
            // The parapet's own pressure is taken at its top: the wall height plus the parapet.
            TerrainRoughnessCoefficientAticWall = WindCalcBase.TerrainRoughnessCoefficient(RefHeightWall + HeightAtic, terrain, FieldCoefficient);

            // Every mean speed uses the same BaseWindSpeed and OrographyCoefficient, so the
            // heights differ only through their roughness coefficient.
            AverageWindSpeedRoof = WindCalcBase.AverageWindSpeed(BaseWindSpeed, TerrainRoughnessCoefficientRoof, OrographyCoefficient);
            AverageWindSpeedWall = WindCalcBase.AverageWindSpeed(BaseWindSpeed, TerrainRoughnessCoefficientWall, OrographyCoefficient);
            AverageWindSpeedShield = WindCalcBase.AverageWindSpeed(BaseWindSpeed, TerrainRoughnessCoefficientShield, OrographyCoefficient);
            AverageWindSpeedAtic = WindCalcBase.AverageWindSpeed(BaseWindSpeed, TerrainRoughnessCoefficientAtic, OrographyCoefficient);
            AverageWindSpeedAticWall = WindCalcBase.AverageWindSpeed(BaseWindSpeed, TerrainRoughnessCoefficientAticWall, OrographyCoefficient);

            // Turbulence reads the roughness coefficient of the same height plus terrain.Z0 and
            // FieldCoefficient. It never reads the mean speeds, so it depends only on the
            // roughness step having run.
            TurbulenceIntensityRoof = WindCalcBase.TurbulenceIntensity(TerrainRoughnessCoefficientRoof, terrain.Z0, FieldCoefficient);
            TurbulenceIntensityWall = WindCalcBase.TurbulenceIntensity(TerrainRoughnessCoefficientWall, terrain.Z0, FieldCoefficient);
            TurbulenceIntensityShield = WindCalcBase.TurbulenceIntensity(TerrainRoughnessCoefficientShield, terrain.Z0, FieldCoefficient);
            TurbulenceIntensityAtic = WindCalcBase.TurbulenceIntensity(TerrainRoughnessCoefficientAtic, terrain.Z0, FieldCoefficient);
            TurbulenceIntensityAticWall = WindCalcBase.TurbulenceIntensity(TerrainRoughnessCoefficientAticWall, terrain.Z0, FieldCoefficient);

            // Each peak pressure pairs one mean speed with one turbulence value computed above, so
            // both must already be current. The roof and wall calculators multiply these.
            MaximumDynamicPressureRoof = WindCalcBase.MaximumDynamicPressure(AverageWindSpeedRoof, TurbulenceIntensityRoof);
            MaximumDynamicPressureWall = WindCalcBase.MaximumDynamicPressure(AverageWindSpeedWall, TurbulenceIntensityWall);
            MaximumDynamicPressureShield = WindCalcBase.MaximumDynamicPressure(AverageWindSpeedShield, TurbulenceIntensityShield);
            MaximumDynamicPressureAtic = WindCalcBase.MaximumDynamicPressure(AverageWindSpeedAtic, TurbulenceIntensityAtic);
            MaximumDynamicPressureAticWall = WindCalcBase.MaximumDynamicPressure(AverageWindSpeedAticWall, TurbulenceIntensityAticWall);
        }

        /// <summary>
        /// Выполняет отрисовку малой левой модели без векторов
        /// </summary>
        protected virtual void OnDrawModel(bool Empty = false)
        {
            // When LengthB or WideD is 0 nothing is prepared or drawn, and SmallLoadView and
            // SmallLoadViewRotate keep their previous canvases.
            var load = GetModel();
            // Изменение размеров модели
            if (load.LengthB != 0 && load.WideD != 0)
            {
                // PrepareToCalculate returns a model that is stored through SetModel before the
                // Cpe10 step, so the view-model holds the prepared model.
                load = Calc.PrepareToCalculate(load);
                SetModel(load);

                // CalulateCpe10 takes the model by ref, so both drawing calls below use whatever
                // reference it leaves in load.
                Calc.CalulateCpe10(ref load);
                // This blank canvas is what SmallLoadView receives if Calc.GetModel throws,
                // because the catch discards the exception.
                Canvas canvas = new Canvas();
                try
                {
                    canvas = Calc.GetModel(load, TypeModelLegend.None, Empty);
                }
                catch (Exception)
                {
                }
                SmallLoadView = canvas;

                // The rotated drawing uses TypeModelLegend.ModelForFEM instead of None and sits
                // outside the try. Empty is passed to both drawings alike.
                Canvas canvasRotate = Calc.GetRotateModel(load, TypeModelLegend.ModelForFEM, Empty);
                SmallLoadViewRotate = canvasRotate;
            }
        }
    }
}
