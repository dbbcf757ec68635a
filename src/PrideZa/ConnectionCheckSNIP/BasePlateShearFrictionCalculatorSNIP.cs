/*
 * Checks whether friction alone can carry a base plate's shear in one load case. Initialize copies
 * the plate identity, load case, friction coefficient, normal force and shear transfer method into
 * ctx and keeps the shear vector. ExecuteChecks then runs five steps in a fixed order, each
 * reading what the previous one wrote into ctx. Initialize must run first, because the shear
 * vector is only stored there. Results are written into ctx rather than returned.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using ISharedSettings = PrideZa.ConnectionBasicTypes.SharedSettings;

namespace PrideZa.ConnectionCheckSNIP
{
	public class BasePlateShearFrictionCalculatorSNIP
	{
		private readonly BasePlateShearCheckResDataExt ctx;
		private readonly ISharedSettings.Models.SteelRU steelSettings;

		private Vector3D basePlateShearForceVector { get; set; }

		public BasePlateShearFrictionCalculatorSNIP(BasePlateShearCheckResDataExt ctx, ISharedSettings.Models.SteelRU steelSettings)
		{
			ArgumentNullException.ThrowIfNull(ctx);
			ArgumentNullException.ThrowIfNull(steelSettings);

			this.ctx = ctx;
			this.steelSettings = steelSettings;
		}

		public void Initialize(IOpenAnchorGrid anchorGrid, KeyValuePair<int, string> lc, ConcreteBlockStressData concreteStressData, Vector3D basePlateShearForceVector)
		{
			ctx.Id = anchorGrid.BasePlate.UniqueId;
			ctx.Name = anchorGrid.BasePlate.Name;
			ctx.LoadCaseId = lc.Key;
			ctx.LoadCase = lc.Value;
			GetFactors();
			this.basePlateShearForceVector = basePlateShearForceVector;
			ctx.Nsd = concreteStressData.NormalForceResultant;
			ctx.ShearForceTransferMethod = anchorGrid.ShearForceTransfer;
		}

		public void GetFactors()
		{
			ctx.FrictionCoefficient = steelSettings.CalculationCommon.Analysis.ConcreteBlock.FrictionCoefficientConcrete;
		}

		protected void GetShearResultant()
		{
			// Only the vector's length is used, so the shear direction does not affect the check.
			ctx.V = basePlateShearForceVector.Magnitude;
		}

		public void ExecuteChecks()
		{
			GetShearResultant();
			BasePlateShearResistanceCheck();
			UnityCheckExt();
			MaxUnityCheckExt();
			CheckStatusExt();
		}

		public void BasePlateShearResistanceCheck()
		{
			// Friction resistance is coefficient times normal force; for example, 0.2 × 100 = 20.
			ctx.Vr = ctx.FrictionCoefficient * ctx.Nsd;
		}

		public void UnityCheckExt()
		{
			// For example, V = 15 against Vr = 20 gives 0.75. If Vr is zero, the double division
			// gives infinity, or NaN when V is also zero, and the status comparison then fails.
			ctx.UnityCheck = ctx.V / ctx.Vr;
		}

		public void MaxUnityCheckExt()
		{
			ctx.MaxUnityCheck = ctx.UnityCheck;
		}

		public void CheckStatusExt()
		{
			ctx.CheckStatus = ctx.MaxUnityCheck <= 1;
		}
	}
}
