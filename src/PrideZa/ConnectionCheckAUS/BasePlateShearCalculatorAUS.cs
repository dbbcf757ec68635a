/*
 * Common base for the base-plate shear checks, which all write their inputs and results into one
 * result object that the subclasses also hold. A subclass calls Initialize first, which records
 * the plate, the load case and the resistance factors. Its ExecuteChecks then fills UnityCheck.
 * MaxUnityCheckExt copies that value and CheckStatusExt turns it into pass or fail, so these two
 * must run after the unity check and in that order.
 */
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using SyneLin.ConnectionCalculator;

namespace PrideZa.ConnectionCheckAUS
{
	public abstract class BasePlateShearCalculatorAUS
	{
		readonly BasePlateShearCheckResDataExt ctx;
		private readonly SteelAUS steelSettings;

		public abstract void ExecuteChecks();

		protected abstract void UnityCheckExt();

		public BasePlateShearCalculatorAUS(BasePlateShearCheckResDataExt ctx, SteelAUS steelSettings)
		{
			ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
			ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));

			this.ctx = ctx;
			this.steelSettings = steelSettings;
		}

		/// <summary>
		/// Initialize the load case etc.
		/// </summary>
		protected void Initialize(IOpenPlate basePlate, KeyValuePair<int, string> lc)
		{
			ctx.Id = basePlate.UniqueId;
			ctx.Name = basePlate.Name;
			ctx.LoadCaseId = lc.Key;
			ctx.LoadCase = lc.Value;

			// The factors must be in ctx before any subclass computes a resistance, because every
			// shear formula reads them from there.
			GetFactors();
		}

		/// <summary> 
		/// Returns safety factors for given material, AS and project
		/// </summary>
		void GetFactors()
		{
			// PhiC and PhiS are fixed here, while the bearing factor and the friction coefficient
			// come from the settings.
			ctx.PhiC = 0.80;
			ctx.PhiS = 0.85;
			ctx.PhiBr = steelSettings.Calculation.Analysis.CodeFactors.ConcreteInBearing;
			ctx.FrictionCoefficient = steelSettings.CalculationCommon.Analysis.ConcreteBlock.FrictionCoefficientConcrete;
		}

		protected void MaxUnityCheckExt()
		{
			// Only one unity value exists at this level, so the maximum is that value itself;
			// subclasses combine their ratios into UnityCheck beforehand.
			ctx.MaxUnityCheck = ctx.UnityCheck;
		}

		/// <summary>
		/// Set checkparameter to value depending on unity check value
		/// </summary>
		protected void CheckStatusExt()
		{
			// A ratio of exactly 1 still passes: 1.0 gives true and 1.001 gives false.
			ctx.CheckStatus = (ctx.MaxUnityCheck > 1) ? false : true;
		}
	}
}
