/*
 * Fills a concrete block result record (ctx) with data about the block, its stress, its load case
 * and its base plate, then works out a bearing check into the same record. Initialize must run
 * before ExecuteChecks, because every calculation step reads only from ctx. ExecuteChecks skips
 * the stress steps when the helper reports zero stress areas. It still sets the check status,
 * using whatever MaxUnityCheck ctx already holds. Worked example: with Fck 30, the bearing
 * strength is 18. An average stress of 9 then gives a unity check of 0.5, which passes.
 */
using System;
using System.Collections.Generic;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Helpers;

namespace PrideZa.ConnectionCheckHK.Calculators
{
    public class ConcreteBlockCalculatorHK
    {
        /// <summary>
        /// The shared result record: Initialize writes the inputs into it, and each calculation
        /// step reads from it and writes back to it.
        /// </summary>
        private readonly ConcreteBlockCheckResDataExt ctx;

        public ConcreteBlockCalculatorHK(ConcreteBlockCheckResDataExt ctx)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            this.ctx = ctx;
        }

        public void Initialize(IConcreteBlock crtBlock, ConcreteBlockStressData crtStressData, KeyValuePair<int, string> lc, IOpenPlate basePlate)
        {
            ctx.Id = crtBlock.UniqueId;
            ctx.Name = crtBlock.Name;
            ctx.LoadCaseId = lc.Key;
            ctx.LoadCase = lc.Value;
            ctx.ConcreteGrade = crtBlock.Material.Name;
            ctx.Nsd = crtStressData.NormalForceResultant;
            ctx.Aeff2 = crtStressData.SupportingArea;
            ctx.Fck = crtBlock.Material.Fc;
            // With no base plate, the thickness falls back to 0.
            ctx.BasePlateThickness = basePlate?.Thickness ?? 0;
            // The yield strength is 0 when there is no plate, or when its material is not an
            // IMatSteel.
            ctx.BasePlateFy = (basePlate?.Material as CI.StructModel.Libraries.Material.IMatSteel)?.fy ?? 0;
        }
        /// <summary>
        /// Calculate effAreaOffset from given area
        /// </summary>
        private void CalculateAeffOffset()
        {
            var offsetCalcInputData = new OffsetCalcInputData
            {
                BasePlateThickness = ctx.BasePlateThickness,
                BasePlateFy = ctx.BasePlateFy,
                CrtBlockFck = ctx.Fck
            };

            // The offset depends only on plate thickness, plate fy and concrete fck, which is why
            // Initialize must fill these first.
            var effAreaResult = CrtBlockSupportAreaCalculatorHK.GetOffsetHK(offsetCalcInputData);
            ctx.EffAreaOffset = effAreaResult;
        }

        private void CalculateConcreteBlockAverageStress()
        {
            ctx.AverageStress = ctx.Nsd / ctx.Aeff2;
        }

        private void CalculateConcreteBlockCompressiveResistance()
        {
            // The bearing strength is 0.6 of fck; for example, fck 25 gives 15.
            ctx.CrtBearingStrength = 0.6 * ctx.Fck;
        }

        public void ExecuteChecks()
        {
            // When the helper reports zero stress areas, no stress, strength, offset or unity
            // values are computed for this block.
            if (!ConcreteBlockCheckResultsHelper.HasConcreteBlockZeroStressAreas(ctx))
            {
                CalculateConcreteBlockAverageStress();
                CalculateConcreteBlockCompressiveResistance();
                CalculateAeffOffset();
                UnityCheckStress();
                MaxUnityCheckExt();
            }

            CheckStatusExt();
        }

        #region Calculate Concrete Block Checks

        public void UnityCheckStress()
        {
            // This reads AverageStress and CrtBearingStrength, so it needs both earlier steps to
            // have run first.
            ctx.UnityCheckStress = ctx.AverageStress / ctx.CrtBearingStrength;
        }

        public void MaxUnityCheckExt()
        {
            ctx.MaxUnityCheck = ctx.UnityCheckStress;
        }

        public void CheckStatusExt()
        {
            // A unity check of exactly 1 still passes here.
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1;
        }

        #endregion
    }
}
