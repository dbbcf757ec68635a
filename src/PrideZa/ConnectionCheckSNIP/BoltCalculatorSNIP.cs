/*
 * Checks one bolt in one load case against tension, shear, bearing on each connected plate, and
 * combined tension with shear. Inputs and results are all written into ctx. Initialize fills ctx
 * with forces derived from the shear-plane data, then sets bolt properties, factors and material
 * strengths in that order. ExecuteChecks computes the resistances, then the ratios, their maximum
 * and the pass flag, each step reading the fields set before it. Bearing detailing problems are
 * collected in ctx; they blank the bearing results and fail the status.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using CI.Analysis;
using CI.Connections.Data.Detailing;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material.RUS;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionCheck;
using ISharedSettings = PrideZa.ConnectionBasicTypes.SharedSettings;

namespace PrideZa.ConnectionCheckSNIP
{
	public class BoltCalculatorSNIP
	{
		private readonly BoltCheckResDataExt ctx;
		private readonly ISharedSettings.Models.SteelRU steelSettings;

		private IConnector Connector { get; set; }
		private IList<IOpenConnectorGridPart> AllConnectedPlates { get; set; }
		private IOpenConnectorGrid ConnectorGrid { get; set; }
		private int NumOfBolts { get; set; }
		private AccuracyClassSNIP AccuracyClassSNIP { get; set; }

		public BoltCalculatorSNIP(BoltCheckResDataExt ctx, ISharedSettings.Models.SteelRU steelSettings)
		{
			ArgumentNullException.ThrowIfNull(ctx);
			ArgumentNullException.ThrowIfNull(steelSettings);

			this.ctx = ctx;
			this.steelSettings = steelSettings;
		}

		public void Initialize(IConnector connector, IList<IOpenConnectorGridPart> allConnectedPlates, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes boltInternalForcesShearPlanes, IMatrix44 boltLCS, IOpenConnectorGrid connectorGrid, IList<double> edgeDistances, IList<double> interDistances, IConnectorData connectorData)
		{
			Connector = connector;
			AllConnectedPlates = allConnectedPlates;
			ConnectorGrid = connectorGrid;
			ctx.Id = connector.UniqueId;
			ctx.Name = $"{ConnectionBasicConstants.BoltLabel}{connector.UniqueId}";
			ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
			ctx.LoadCaseId = loadCase.Key;
			ctx.LoadCase = loadCase.Value;
			ctx.ConnectorDiameter = connector.Properties.Diameter;
			ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
			ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
			ctx.EdgeDistances = edgeDistances;
			ctx.InterDistances = interDistances;
			ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(boltInternalForcesShearPlanes);
			ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesShearPlanes);
			ctx.ShearForcesInShearPlanes = CalculatorUtil.GetShearForcesInShearPlanes(boltLCS, boltInternalForcesShearPlanes);
			// The largest shear force over all shear planes governs the shear ratio.
			ctx.BoltShearForce = ctx.BoltShearForces.Max();
			ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(boltInternalForcesShearPlanes);
			ctx.PhiBoltTensionShear = steelSettings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC;
			ctx.NumberOfShearPlanes = boltInternalForcesShearPlanes.Count;
			ctx.IsBoltInBending = CalculatorUtil.IsConnectorInCollection(connector, connectorData.ConnectorsInBending);

			// GetFactors reads NumOfBolts and AccuracyClassSNIP, so GetBoltProperties must run
			// before it.
			GetBoltProperties();
			GetFactors();
			GetMaterialProperties();
		}

		public void ExecuteChecks()
		{
			BoltTensionResistanceCheck();
			BoltShearResistanceCheck();
			BoltBearingResistanceCheck();
			UnityCheckTensionExt();
			UnityCheckShearExt();
			InteractionTensionShearExt();
			MaxUnityCheckExt();
			CheckStatusExt();
		}

		private void GetFactors()
		{
			ctx.GammaB_ShearSNIP = UtilSNIP.GetGamaB_Shear(AccuracyClassSNIP, NumOfBolts);
		}

		private void GetBoltProperties()
		{
			// The count covers every fastener in the grid, not only this bolt, and it feeds both
			// the shear factor and the bearing factor.
			NumOfBolts = ConnectorGrid.Fasteners.Count;
			AccuracyClassSNIP = UtilSNIP.GetAccuracyClassSNIP(Connector);
		}

		private void GetMaterialProperties()
		{
			ctx.Rbt_SNIP = UtilSNIP.GetDesignTensileStrength(Connector.Properties.fu);
			ctx.Rbs_SNIP = UtilSNIP.GetDesignShearStrength(Connector.Properties.fy, Connector.Properties.fu);
		}

		private void PurgeBearingValues()
		{
			// Setting these to NaN makes the later bearing ratio NaN instead of a misleading
			// number; CheckStatusExt fails the bolt anyway when detailing errors exist.
			ctx.BoltBearingResistance = ctx.BoltBearingForce = ctx.CriticalPlateThickness = ctx.CriticalPlateTensileStrength = ctx.GammaB_BearingSNIP = double.NaN;
		}

		private void BoltTensionResistanceCheck()
		{
			// Resistance is strength × tensile area × service factor; for example, 400 × 245 × 1.0
			// = 98000.
			ctx.BoltTensionResistance = ctx.Rbt_SNIP * ctx.ConnectorTensileArea * ctx.PhiBoltTensionShear;
		}

		private void BoltShearResistanceCheck()
		{
			ctx.BoltShearResistance = ctx.Rbs_SNIP * ctx.ConnectorGrossArea * ctx.GammaB_ShearSNIP * ctx.PhiBoltTensionShear;
		}

		private void BoltBearingResistanceCheck()
		{
			// Starting at MaxValue lets the first plate with a usable ratio become the critical
			// one.
			double minRatio = double.MaxValue;

			for (var i = 0; i < AllConnectedPlates.Count; i++)
			{
				// EdgeDistances, and BoltBearForces below, are indexed per plate, so they must be
				// at least as long as AllConnectedPlates.
				double eBottom = ctx.EdgeDistances[i];
				// An empty spacing list means no neighbouring bolt, so the spacing is treated as
				// unlimited. A list shorter than index i yields 0 through ElementAtOrDefault.
				double peBottom = ctx.InterDistances.Count != 0 ? ctx.InterDistances.ElementAtOrDefault(i) : double.MaxValue;

				// A plate with both distances zero is skipped and contributes no bearing result.
				if (eBottom == 0 && peBottom == 0)
				{
					continue;
				}

				IOpenPlate plate = AllConnectedPlates[i].Plate;
				// Materials other than IMatSteelRUS throw an InvalidCastException.
				IMatSteelRUS weldMat = plate.Material as IMatSteelRUS ?? throw new InvalidCastException();
				double plateFy = weldMat.GetFy(plate.Thickness);
				var plateDesignBearingStrength = UtilSNIP.GetPlateDesignBearingStrength(weldMat.GetFu(plate.Thickness), AccuracyClassSNIP, weldMat);
				var gammaB_Bearing = UtilSNIP.GetGamaB_Bearing(Connector, eBottom, peBottom, plateFy, NumOfBolts, AccuracyClassSNIP, out DetailingChecksBolt boltDetailingErrors);

				// A plate that fails detailing gets its errors tagged with the plate name and
				// collected in a list created on the first error. The plate then gets no bearing
				// resistance.
				if (boltDetailingErrors.Results.Count > 0)
				{
					ctx.BearingDetailingErrorsSNIP ??= new DetailingChecksBolt(Connector);

					foreach (var check in boltDetailingErrors.Results.ToList())
					{
						check.TargetElementName = plate.Name;
						ctx.BearingDetailingErrorsSNIP?.AppendDetailingCheck(check);
					}
					continue;
				}

				// Bearing resistance is Rbp × d × t × γb × γc; for example, 450 × 20 × 10 × 0.9 ×
				// 1.0 = 81000.
				var boltBearingResistance = plateDesignBearingStrength * ctx.ConnectorDiameter * AllConnectedPlates[i].Plate.Thickness * gammaB_Bearing * ctx.PhiBoltTensionShear;
				ctx.BoltBearingResistancesByPlateID.Add(plate.UniqueId, boltBearingResistance);

				// The critical plate has the lowest resistance-to-force ratio. A positive
				// resistance over zero force gives infinity, which never beats the starting value.
				if (boltBearingResistance / ctx.BoltBearForces[i] < minRatio)
				{
					minRatio = boltBearingResistance / ctx.BoltBearForces[i];
					ctx.BoltBearingResistance = boltBearingResistance;
					ctx.BoltBearingForce = ctx.BoltBearForces[i];
					ctx.CriticalPlateThickness = AllConnectedPlates[i].Plate.Thickness;
					ctx.Rbp_SNIP = plateDesignBearingStrength;
					ctx.GammaB_BearingSNIP = gammaB_Bearing;
				}
			}

			// One plate with detailing errors blanks the bearing results, even if other plates
			// produced values.
			if (ctx.BearingDetailingErrorsSNIP != null && ctx.BearingDetailingErrorsSNIP.Results.Count > 0)
			{
				PurgeBearingValues();
			}
		}

		private void UnityCheckTensionExt()
		{
			ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
		}

		private void UnityCheckShearExt()
		{
			ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;
			// The bearing ratio uses the critical plate's force and resistance chosen in
			// BoltBearingResistanceCheck.
			ctx.UnityCheckBearing = ctx.BoltBearingForce / ctx.BoltBearingResistance;
			ctx.UnityCheckShearMax = Math.Max(ctx.UnityCheckShear, ctx.UnityCheckBearing);
		}

		private void InteractionTensionShearExt()
		{
			// The combined ratio is the square root of the summed squared tension and shear
			// ratios; for example, 0.6 and 0.8 give 1.0, which still passes. Bearing is not part
			// of this combination.
			ctx.InteractionTensionShear = Math.Sqrt(Math.Pow(ctx.BoltTensionForce / ctx.BoltTensionResistance, 2) + Math.Pow(ctx.BoltShearForce / ctx.BoltShearResistance, 2));
		}

		private void MaxUnityCheckExt()
		{
			 ctx.MaxUnityCheck = new[] { ctx.UnityCheckTension, ctx.UnityCheckShearMax, ctx.InteractionTensionShear }.Max();
		}

		private void CheckStatusExt()
		{
			// Passing requires every ratio to be at most 1 and no bearing detailing errors.
			ctx.CheckStatus = ctx.MaxUnityCheck <= 1 && (ctx.BearingDetailingErrorsSNIP == null || ctx.BearingDetailingErrorsSNIP.Results.Count == 0);
		}
	}
}
