/*
 * Checks base-plate shear carried by friction between the plate and the concrete. Initialize
 * records the plate, load case and factors through the base class, and stores the shear force
 * vector and the normal force from the concrete stress data. ExecuteChecks then takes the
 * magnitude of the shear vector as V and computes the resistance Vr = PhiC · friction coefficient
 * · Nsd. It divides V by Vr for the unity check and then lets the base class set the maximum and
 * the status. Initialize must run first, because V and Nsd are read from what it stored.
 */
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;

namespace PrideZa.ConnectionCheckAUS
{
	public class BasePlateShearFrictionCalculatorAUS : BasePlateShearCalculatorAUS
	{
		readonly BasePlateShearCheckResDataExt ctx;
		private readonly SteelAUS steelSettings;

		/// <summary>
		/// Only the magnitude of this vector is used, so its direction has no effect on the result.
		/// </summary>
		private Vector3D basePlateShearForceVector { get; set; }

		public BasePlateShearFrictionCalculatorAUS(BasePlateShearCheckResDataExt ctx, SteelAUS steelSettings) : base(ctx, steelSettings)
		{
			ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
			ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));

			this.ctx = ctx;
			this.steelSettings = steelSettings;
		}

		/// <summary>
		/// Initialize the load case, concreteStressData
		/// </summary>
		public void Initialize(IOpenAnchorGrid anchorGrid, KeyValuePair<int, string> lc, ConcreteBlockStressData concreteStressData, Vector3D basePlateShearForceVector)
		{
			Initialize(anchorGrid.BasePlate, lc);
			this.basePlateShearForceVector = basePlateShearForceVector;
			ctx.Nsd = concreteStressData.NormalForceResultant;

			ctx.Nsd = concreteStressData.NormalForceResultant;
			// The breakout check type and the transfer method are copied into ctx for the result
			// record; no calculation in this class reads them.
			ctx.ConeBreakoutCheckType = steelSettings.Calculation.Analysis.AnalysisGeneral.ConcreteBreakoutResistance;
			ctx.ShearForceTransferMethod = anchorGrid.ShearForceTransfer;
			
		}

		void GetShearResultant()
		{
			ctx.V = basePlateShearForceVector.Magnitude;
		}

		public override void ExecuteChecks()
		{
			GetShearResultant();
			BasePlateShearResistanceCheck();
			UnityCheckExt();
			MaxUnityCheckExt();
			CheckStatusExt();
		}

		/// <summary>
		/// Calculates the BasePlate Shear Resistance
		/// </summary>
		void BasePlateShearResistanceCheck()
		{
			// Example: PhiC 0.80, friction coefficient 0.45 and Nsd 100 give Vr = 0.8 · 0.45 · 100
			// = 36, so the resistance grows linearly with the compression on the plate.
			ctx.Vr = ctx.PhiC * ctx.FrictionCoefficient * ctx.Nsd;
		}

		protected override void UnityCheckExt()
		{
			// When Nsd is zero, Vr is zero and any nonzero V gives an infinite ratio, so the check
			// fails.
			ctx.UnityCheck = ctx.V / ctx.Vr;
		}
	}
}
