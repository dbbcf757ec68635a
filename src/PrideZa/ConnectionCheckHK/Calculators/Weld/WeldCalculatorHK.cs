/*
 * Runs a weld check for one weld and one load case, writing every input and result into a shared
 * WeldCheckResDataExt. Initialize stores the weld and its stress elements, copies the identity,
 * thickness and fu into ctx, and picks the directional or simplified calculation method from the
 * steel settings. ExecuteChecks then sets the design strength, lets the chosen method compute its
 * results, and scales the element length to the full weld. After that it has the method produce
 * the unity check and derives the pass or fail status. Initialize must come first, because the
 * weld, the stress elements and the method are only set there.
 */
using AnalysisModelCreatorConnection;
using AnalysisModelCreatorConnection.GenericCalculators;
using CI.Connections.Data.Detailing;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheckHK.Calculators.Weld;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheckHK.Calculators.Weld
{
    public class WeldCalculatorHK
    {
        private readonly WeldCheckResDataExt ctx;

        private readonly SteelHKG steelSettings;

        private IOpenWeld weld;

        /// <summary>
        /// These are the stress elements taken at Initialize; their count also scales the weld
        /// length.
        /// </summary>
        private WeldStressValuesElements weldStressElems;

        /// <summary>
        /// Holds the strategy chosen in Initialize from the fillet weld setting; ExecuteChecks
        /// calls it for both the calculation and the unity check.
        /// </summary>
        private IWeldCalculationMethodHK weldCalculationMethodHK;

        public WeldCalculatorHK(WeldCheckResDataExt ctx, SteelHKG steelSettings)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        public void Initialize(IOpenWeld weld, WeldStressValuesElements wldStressElems, KeyValuePair<int, string> lc)
        {
            this.weld = weld;
            weldStressElems = wldStressElems;

            this.ctx.Id = weld.UniqueId;
            this.ctx.Name = weld.Name;
            this.ctx.MaterialName = weld.Material.Name;
            this.ctx.WeldType2 = weld.WeldType;

            ctx.LoadCaseId = lc.Key;
            ctx.LoadCase = lc.Value;

            ctx.Thickness = CalculatorUtil.GetWeldThickness(weld);
            ctx.Fuw = AnalysisModelCreatorOperations.GetWeldMaterialFu(weld);

            ctx.WeldCheckMethodHK = steelSettings.Calculation.Analysis.AnalysisGeneral.FilletWeldCheck;
            weldCalculationMethodHK = SetCalculationMethod();
        }

        public void ExecuteChecks()
        {
            SetWeldDesignStrength();

            // Runs before GetWeldLength, so any LengthElem that the method writes is the one that
            // gets scaled.
            weldCalculationMethodHK.Calculate(ctx, weldStressElems);

            GetWeldLength();

            weldCalculationMethodHK.UnityCheckWeldExt(ctx);
            MaxUnityCheckExt();
            CheckStatusExt();
        }

        #region Checks - Calculation of Means
        private void GetWeldLength()
        {
            // The total length is the per-element length times the number of stress elements; for
            // example, 12.5 × 8 elements gives 100.
            ctx.Length = ctx.LengthElem * weldStressElems.Count;
        }

        #endregion

        #region Calculation Method
        /// <summary>
        /// Set the calculation method
        /// </summary>
        private IWeldCalculationMethodHK SetCalculationMethod()
        {
            var weldCheckMethodHK = ctx.WeldCheckMethodHK;

            // The directional method when the settings ask for it, else the simplified method.
            if (weldCheckMethodHK == WeldCheckMethodHK.DirectionalMethod)
                return new WeldDirectionalCalculationMethodHK();
            return new WeldSimplifiedCalculationMethodHK();
        }

        #endregion
        private void SetWeldDesignStrength()
        {
            
            ctx.IsEcenWeldMaterialAndElectrode = GenericCalculatorHK.IsEnElectrode(weld);
            // The tuple items map in order to Rnd, Ue, Us and the flag that says whether the
            // strength came from a table.
            var CalcWeldResults = GenericCalculatorHK.GetWeldDesignStrength(weld);
            var Rnd = CalcWeldResults.Item1;
            var Ue = CalcWeldResults.Item2;
            var Us = CalcWeldResults.Item3;
            var Strenghtbool = CalcWeldResults.Item4;
            ctx.Rnd = Rnd;
            ctx.Ue = Ue;
            ctx.Us = Us;
            ctx.IsWeldDesignStrengthTableValue = Strenghtbool;
            
            // This applies only to a weld that is not an EN electrode: when Ue is below Us, a
            // maximum ultimate strength nonconformity is recorded. The container is created on
            // first use, so findings that are already there are kept.
            if (!ctx.IsEcenWeldMaterialAndElectrode)
                if (ctx.Ue < ctx.Us)
                {
                    ctx.ChecksNonconformities ??= new DetailingChecksWeld(weld, steelSettings.Design.General.General.WeldSizeIndicationMethod);
                    ctx.ChecksNonconformities.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldMaximumUltimateStrength(Us));
                }
        }

        #region Checks - Convert to Simple Int. Checks

        private void MaxUnityCheckExt()
        {
            ctx.MaxUnityCheck = ctx.UnityCheckWeld;
        }

        private void CheckStatusExt()
        {
            // The result is null when there is no container or no results list, and the null case
            // falls through to the unity check.
            bool? res = ctx.ChecksNonconformities?.Results?.Any(x => x.DetailingCheckType == DetailingCheckType.ECCS6_13_1_Max_length_of_non_tapered_and_non_stiffened_angle_section);
            if (res != null && (bool)res)
            {
                // A finding for the maximum length of an angle section fails the check whatever
                // the unity value is.
                ctx.CheckStatus = false;
            }
            else
            {
                // The comparison is strict, so a unity check of exactly 1 fails here, unlike in
                // the concrete block check.
                ctx.CheckStatus = ctx.MaxUnityCheck < 1;
            }
        }

        #endregion
    }
}
