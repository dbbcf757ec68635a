/*
 * Checks concrete bearing under a base plate for one block and load case, storing all inputs and
 * results in the ConcreteBlockCheckResDataExt given to the constructor. Initialize copies the
 * block's force, areas and material, plus the base plate's thickness and yield strength.
 * ExecuteChecks then picks an IS 800 or IS 456 strategy from the analysis settings and has it
 * compute the average stress and the bearing strength. Their ratio gives the unity check and the
 * pass/fail status.
 */
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionBasicTypes;
using PrideZa.QuaroMex.Calculators.ConcreteBlock;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.Check.Helpers;

namespace PrideZa.QuaroMex.Calculators
{
    public class ConcreteBlockCalculatorIS
    {
        /// <summary>
        /// Shared with the caller and with the code-specific strategy, which reads and writes the
        /// same object.
        /// </summary>
        private readonly ConcreteBlockCheckResDataExt ctx;
        private readonly SteelIND steelSettings;

        public ConcreteBlockCalculatorIS(ConcreteBlockCheckResDataExt ctx, SteelIND steelSettings)
        {
            System.ArgumentNullException.ThrowIfNull(ctx);
            System.ArgumentNullException.ThrowIfNull(steelSettings);

            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        /// <summary>
        /// Initialize the concrete block check data
        /// </summary>
        /// <param name="crtBlock"></param>
        /// <param name="crtStressData"></param>
        /// <param name="lc"></param>
        /// <param name="basePlate"></param>
        public void Initialize(IConcreteBlock crtBlock, ConcreteBlockStressData crtStressData,
            KeyValuePair<int, string> lc, IOpenPlate basePlate)
        {
            ctx.Id = crtBlock.UniqueId;
            ctx.Name = crtBlock.Name;
            ctx.LoadCaseId = lc.Key;
            ctx.LoadCase = lc.Value;
            ctx.ConcreteGrade = crtBlock.Material.Name;
            ctx.Nsd = crtStressData.NormalForceResultant;
            ctx.Aeff = crtStressData.SupportingArea;
            ctx.Aeff2 = crtStressData.StressArea;
            ctx.Fck = crtBlock.Material.Fc;
            // Without a base plate, the thickness and yield strength both fall back to 0. The same
            // happens for a plate whose material is not IMatSteel.
            ctx.BasePlateThickness = basePlate != null ? basePlate.Thickness : 0;
            ctx.BasePlateFy = (basePlate?.Material as CI.StructModel.Libraries.Material.IMatSteel)?.fy ?? 0;
            // This setting decides later which code-specific strategy is created.
            ctx.CrtCompCheckIS = steelSettings.Calculation.Analysis.AnalysisGeneral.ConcreteInCompressionCheck;
        }

        private IConcreteBlockCalculatorIS GetCodeSpecificCalculator()
        {
            switch (ctx.CrtCompCheckIS)
            {
                case CrtCompCheckIS.IS800:
                    return new ConcreteBlockCalculatorIS800();

                case CrtCompCheckIS.IS456:
                    return new ConcreteBlockCalculatorIS456();
                // Any value other than IS456 is handled by the IS 800 strategy.
                default:
                    return new ConcreteBlockCalculatorIS800();
            }
        }

        /// <summary>
        /// Executes all the individual checks of the concrete block, and calculates the max unity check.
        /// </summary>
        public void ExecuteChecks()
        {
            // if the area used to calculate the stress is zero, don't bother with this check.
            bool stressAreaIsZero = ConcreteBlockCheckResultsHelper.HasConcreteBlockZeroStressAreas(ctx);
            // When a stress area is zero, no stress or unity check is computed. The status is
            // still set from whatever MaxUnityCheck already holds.
            if (!stressAreaIsZero)
            {
                IConcreteBlockCalculatorIS calculator = GetCodeSpecificCalculator();

                // Factors are read first because the IS 800 average stress step uses GammaM0_IS.
                calculator.GetFactors(ctx, steelSettings);
                calculator.CalculateConcreteBlockAverageStress(ctx);
                calculator.CalculateConcreteBlockCompressiveResistance(ctx);

                UnityCheckStress();
                MaxUnityCheckExt();
            }

            CheckStatusExt();
        }

        public void UnityCheckStress()
        {
            // For example, under IS 456 with a supporting area four times the stress area, the
            // strength is 0.45 × fck × 2 = 0.9 fck.
            ctx.UnityCheckStress = ctx.AverageStress / ctx.CrtBearingStrength;
        }

        public void MaxUnityCheckExt()
        {
            ctx.MaxUnityCheck = ctx.UnityCheckStress;
        }

        public void CheckStatusExt()
        {
            // Unlike the bolt check, a unity check of exactly 1.0 passes here.
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }
    }
}
