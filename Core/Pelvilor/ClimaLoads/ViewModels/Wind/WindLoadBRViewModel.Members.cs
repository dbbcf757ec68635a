using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.Common;
using Pelvilor.ClimaLoads.Views.Wind;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// Members of the BR/AU wind screen that this version of WindLoadViewModel does not hold: the
    /// screen's own inputs and switches, its report's options and formula texts, and the page
    /// helpers its roof-type switch calls.
    /// </summary>
    public partial class WindLoadBRViewModel
    {
        private double ro, cdir, cseason, co, season, lifeTime, azimuth10ddX, typeTerrainCoefficient;
        private double canopyExternalCoefficent, canopyInternalCoefficent;
        private bool gabledRoof, flatRoof, cpiTotalForced, theWindwardSlope, gutterOverhangVisibility, separateCanopyElementsCpn,
            monopitchCanopyVisibility, internalCornerVisibility, manualCalculation, autoCalculation, evlatraCalculate, modelEvlatraVisibility;

        public double Ro { get => ro; set => Set(ref ro, value); }
        public double Cdir { get => cdir; set => Set(ref cdir, value); }
        public double Cseason { get => cseason; set => Set(ref cseason, value); }
        public double Co { get => co; set => Set(ref co, value); }
        public double Season { get => season; set => Set(ref season, value); }

        /// <summary>
        /// Design life in years, from which FactorS3 takes the statistical factor S3.
        /// </summary>
        public double LifeTime { get => lifeTime; set => Set(ref lifeTime, value); }

        public double Azimuth10ddX { get => azimuth10ddX; set => Set(ref azimuth10ddX, value); }

        /// <summary>
        /// Exponent p of S2 for the terrain category and building class (WindCalcBase.SetTerainBR).
        /// </summary>
        public double TypeTerrainCoefficient { get => typeTerrainCoefficient; set => Set(ref typeTerrainCoefficient, value); }

        public double CanopyExternalCoefficent { get => canopyExternalCoefficent; set => Set(ref canopyExternalCoefficent, value); }
        public double CanopyInternalCoefficent { get => canopyInternalCoefficent; set => Set(ref canopyInternalCoefficent, value); }
        public bool GabledRoof { get => gabledRoof; set => Set(ref gabledRoof, value); }
        public bool FlatRoof { get => flatRoof; set => Set(ref flatRoof, value); }
        public bool CpiTotalForced { get => cpiTotalForced; set => Set(ref cpiTotalForced, value); }
        public bool TheWindwardSlope { get => theWindwardSlope; set => Set(ref theWindwardSlope, value); }
        public bool GutterOverhangVisibility { get => gutterOverhangVisibility; set => Set(ref gutterOverhangVisibility, value); }
        public bool SeparateCanopyElementsCpn { get => separateCanopyElementsCpn; set => Set(ref separateCanopyElementsCpn, value); }
        public bool MonopitchCanopyVisibility { get => monopitchCanopyVisibility; set => Set(ref monopitchCanopyVisibility, value); }
        public bool InternalCornerVisibility { get => internalCornerVisibility; set => Set(ref internalCornerVisibility, value); }

        /// <summary>
        /// Coefficients entered by hand: the drawings are then left as they are.
        /// </summary>
        public bool ManualCalculation { get => manualCalculation; set => Set(ref manualCalculation, value); }

        public bool AutoCalculation { get => autoCalculation; set => Set(ref autoCalculation, value); }
        public bool EvlatraCalculate { get => evlatraCalculate; set => Set(ref evlatraCalculate, value); }
        public bool ModelEvlatraVisibility { get => modelEvlatraVisibility; set => Set(ref modelEvlatraVisibility, value); }

        /// <summary>
        /// Report options read from the BR print settings.
        /// </summary>
        public bool PrintCpnetTable { get; set; }
        public bool PrintCpnetTablePlanRoof { get; set; }
        public bool PrintCpi { get; set; }
        public bool PrintPlanRoofW10 { get; set; }
        public bool PrintEvlatra { get; set; }
        public bool PrintDistribution { get; set; }

        /// <summary>
        /// Formula texts that the report writes beside its values.
        /// </summary>
        public string FormulaKZ { get; set; }
        public string FormulaKS { get; set; }
        public string FormulaKV { get; set; }
        public string FormulaKz { get; set; }
        public string FormulaKr { get; set; }
        public string FormulaKl { get; set; }
        public string FormulaLambda { get; set; }
        public string FormulaCse { get; set; }
        public string FormulaCsc { get; set; }
        public string FormulaCpi { get; set; }
        public string FormulaZg { get; set; }
        public string FormulaTabulka { get; set; }
        public string FormulaKp { get; set; }
        public string FormulaTabulka2 { get; set; }
        public string FormulaTabulka3 { get; set; }
        public string FormulaTabulka4 { get; set; }

        /// <summary>
        /// Zones picked along the building; emptied when the zone plan comes from the wall calculator.
        /// </summary>
        public List<ListItemData> LongitudinalZones { get; } = new List<ListItemData>();

        /// <summary>
        /// Index of the page that was open last (the report leaves out the parts of later pages).
        /// </summary>
        public int LastViewIndex => CurrentNavigatorItem?.Id ?? 0;

        /// <summary>
        /// Marks the pages of the type as not active (not applicable to the roof type).
        /// </summary>
        public void DisableActions(Type type)
        {
            foreach (var item in Navigator.Where(i => i.Page?.GetType() == type))
                item.IsActive = false;
        }

        /// <summary>
        /// Marks every page as not active before the roof type decides which apply.
        /// </summary>
        public void DisableAllPages()
        {
            foreach (var item in Navigator)
                item.IsActive = false;
        }

        public void RemoveWallPages()
        {
            RemovePage(typeof(WallCpeBR));
            RemovePage(typeof(WallCpiBR));
            RemovePage(typeof(WallW10BR));
        }

        public void RemoveEvlatraPage()
        {
            RemovePage(typeof(EvlatraBR));
            RemovePage(typeof(EvlatraWallBR));
        }
    }
}
