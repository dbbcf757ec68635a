/*
 * Checks one bolt for one load case in tension, shear, bearing and combined tension and shear.
 * Initialize reads the bolt geometry and strength from the connector, derives the tension, shear
 * and bearing forces from the shear-plane internal forces, and sets the factors. ExecuteChecks
 * first computes the three resistances, then the ratios, the squared interaction sum, the
 * governing maximum and the pass status. The filler-plate reduction used in shear depends on the
 * connected plates and filler ids that Initialize stores before it calls GetFactors. The bearing
 * check indexes edge distances and bearing forces by the same position as the connected plates.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using CI.Geometry3D;
using CI.Analysis;
using SyneLin.OpenModel;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheckAUS.Utility;

namespace PrideZa.ConnectionCheckAUS
{
	public class BoltCalculatorAUS
	{
		readonly BoltCheckResDataExt ctx;
		private readonly SteelAUS steelSettings;

		private IList<IOpenConnectorGridPart> AllConnectedPlates { get; set; }
		private IList<int> FillerPlates { get; set; }

		public BoltCalculatorAUS(BoltCheckResDataExt ctx, SteelAUS steelSettings)
		{
			ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
			ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));

			this.ctx = ctx;
			this.steelSettings = steelSettings;
		}

		/// <summary>
		/// Initialize Connector, connectedplates, connectedmembers
		/// </summary>
		public void Initialize(IConnector connector, IList<IOpenConnectorGridPart> allConnectedPlates, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes boltInternalForcesShearPlanes, IMatrix44 boltLCS, IOpenConnectorGrid connectorGrid, IList<double> edgeDistances, IConnectorData connectorData)
		{
			// These must be set before GetFactors runs, because the filler reduction factor reads
			// them.
			AllConnectedPlates = allConnectedPlates;
			FillerPlates = connectorData.FillerPlates;
			ctx.EdgeDistances = edgeDistances;

			ctx.Id = connector.UniqueId;
			ctx.Name = ConnectionBasicConstants.BoltLabel + connector.UniqueId;
			ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
			ctx.LoadCaseId = loadCase.Key;
			ctx.LoadCase = loadCase.Value;

			//Bolt Design Data
			ctx.ConnectorDiameter = connector.Properties.Diameter;
			ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
			ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
			ctx.ConnectorCoreArea = AUSUtil.GetConnectorCoreArea(connector.Properties.ConnectorTensileArea);
			ctx.ConnectorFu = connector.Properties.fu;

			ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(boltInternalForcesShearPlanes);
			ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesShearPlanes);
			ctx.ShearForcesInShearPlanes = CalculatorUtil.GetShearForcesInShearPlanes(boltLCS, boltInternalForcesShearPlanes);
			// The governing shear is the largest force over all shear planes.
			ctx.BoltShearForce = ctx.BoltShearForces.Max();
			ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(boltInternalForcesShearPlanes);
			ctx.NumberOfShearPlanes = boltInternalForcesShearPlanes.Count;
			ctx.ShearPlaneThread = connectorGrid.ShearPlaneThread;
			ctx.IsBoltInBending = CalculatorUtil.IsConnectorInCollection(connector, connectorData.ConnectorsInBending);
			// This call must come after the plates and filler ids are stored, as noted above.
			GetFactors();
		}

		/// <summary>
		/// Calculates Bolt Tension Resistance, Bolt Shear Resistance and Bolt Bearing Resitance for the given Bolt/Accord to the Bearing Type and Hole Type
		/// Max Unity check is calculated
		/// </summary>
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

		/// <summary>
		/// Returns safety factors for given material, AS and project
		/// </summary>
		void GetFactors()
		{
			ctx.ShearReductionFactor = GetThickFillerPlatesReductionFactor();
			ctx.PhiBoltTensionShear = steelSettings.Calculation.Analysis.CodeFactors.BoltsInTensionAndShear;
			ctx.PhiBearing = steelSettings.Calculation.Analysis.CodeFactors.StructuralSteelPlyInBearing;
		}

		/// <summary>
		/// Calculate Reduction Factor
		/// </summary>
		double GetThickFillerPlatesReductionFactor()
		{
			// Sums the thickness of the filler plates that appear among the connected plates and
			// are thicker than 6 mm. A sum above 20 mm gives 0.7844. Any other positive sum gives
			// 1 − 15.4 · (sum − 0.006): for 10 mm that is 1 − 15.4 · 0.004 = 0.9384. At 20 mm the
			// formula gives 1 − 15.4 · 0.014 = 0.7844, so the two branches meet. Without
			// qualifying fillers the factor is 1.0.
			double sUMFtg = 0.0;
			if (FillerPlates != null && FillerPlates.Count != 0)
			{
				List<IOpenConnectorGridPart> connectedPlatesList = AllConnectedPlates.ToList();
				for (int j = 0; j < connectedPlatesList.Count; j++)
				{
					{
						if (FillerPlates.Contains(connectedPlatesList[j].Plate.UniqueId) && connectedPlatesList[j].Plate.Thickness > 6e-3)
						{
							sUMFtg = sUMFtg + connectedPlatesList[j].Plate.Thickness;
						}
					}
				}
				if (sUMFtg > 20e-3)
				{
					return 0.7844;
				}
				else if (sUMFtg > 0.0)
				{
					return (1 - (15.4 * (sUMFtg - 6e-3)));
				}
			}
			return 1.0;
		}

		/// <summary>
		/// Calculates the Bolt Tension Resistance of a given bolt/assembly
		/// </summary>
		private void BoltTensionResistanceCheck()
		{
			ctx.BoltTensionResistance = ctx.PhiBoltTensionShear * ctx.ConnectorTensileArea * ctx.ConnectorFu;
		}

		/// <summary>
		/// Calculates the Bolt Shear Resistance for the given Bolt 
		/// </summary>
		private void BoltShearResistanceCheck()
		{
			// A threaded shear plane uses the core area, and a plain shank uses the gross area.
			var AreaShear = ctx.ShearPlaneThread ? ctx.ConnectorCoreArea : ctx.ConnectorGrossArea;
			// Threaded bolts with fu of at least 840e6 get a further factor k of 5/6.
			if (ctx.ShearPlaneThread && ctx.ConnectorFu >= 840e6)
			{
				var k = 0.8333333333333334;
				ctx.BoltShearResistance = ctx.PhiBoltTensionShear * ctx.ShearReductionFactor * 0.62 * ctx.ConnectorFu * AreaShear * k;
			}
			else
				ctx.BoltShearResistance = ctx.PhiBoltTensionShear * ctx.ShearReductionFactor * 0.62 * ctx.ConnectorFu * AreaShear;
		}

		private void BoltBearingResistanceCheck()
		{
			// Starting at MaxValue means that the first plate with a finite ratio becomes the
			// governing plate.
			double unityCheckBearingsMax = double.MaxValue;
			double bearingResistanceTemp = 0.0;

			// This local function reads bearingResistanceTemp when it is called, so it must be
			// called only after that value is set for the current plate.
			double CalculateDesignBearingStrength()
			{
				return bearingResistanceTemp * ctx.PhiBearing;
			}

			//Calculate bearing on all connected plates and take the minimal
			for (int i = 0; i < AllConnectedPlates.Count; ++i)
			{
				IOpenPlate connectedPlate = AllConnectedPlates[i].Plate;
				// A missing edge distance defaults to positive infinity, so tear-out never governs
				// for that plate. A distance of zero skips the plate entirely.
				double tearOutDistanceAtPlate = CalculatorUtil.GetListValueSafe(ctx.EdgeDistances, i, double.PositiveInfinity);
				if (tearOutDistanceAtPlate != 0)
				{
					double fu = AUSUtil.GetPlateMaterialStrength(connectedPlate).Fu;
					double BRtear = tearOutDistanceAtPlate * connectedPlate.Thickness * fu;
					// Bearing is the smaller of the hole limit 3.2·d·t·fu and tear-out e·t·fu.
					// Example: d 0.02, t 0.01, fu 410e6 and e 0.03 give 262,400 against 123,000,
					// so tear-out governs.
					double BRbolt = 3.2 * ctx.ConnectorDiameter * connectedPlate.Thickness * fu;
					bearingResistanceTemp = Math.Min(BRbolt, BRtear);
					ctx.BoltBearingResistancesByPlateID.Add(connectedPlate.UniqueId, CalculateDesignBearingStrength());
					// The governing plate has the lowest ratio of unfactored resistance to bearing
					// force. A zero force gives an infinite ratio, which never falls below
					// MaxValue, so that plate is not chosen.
					if (bearingResistanceTemp / ctx.BoltBearForces[i] < unityCheckBearingsMax)
					{
						unityCheckBearingsMax = bearingResistanceTemp / ctx.BoltBearForces[i];
						ctx.BoltBearingResistance = CalculateDesignBearingStrength();
						ctx.BoltBearingForce = ctx.BoltBearForces[i];
						ctx.TearOutDistance = tearOutDistanceAtPlate;
						ctx.CriticalPlateThicknessTearOut = connectedPlate.Thickness;
						ctx.CriticalPlateTensileStrengthTearOut = fu;
					}
				}
			}
		}

		/// <summary>
		/// Calculates the Unity Check for Tension (F/FR)
		/// </summary>
		void UnityCheckTensionExt()
		{
			ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
		}


		/// <summary>
		/// Calculates the Unity Check for Shear (F/FR)
		/// </summary>
		void UnityCheckShearExt()
		{
			// Shear uses the largest plane shear, bearing uses the plate chosen above, and the
			// larger of the two ratios is kept.
			ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;
			ctx.UnityCheckBearing = ctx.BoltBearingForce / ctx.BoltBearingResistance;
			ctx.UnityCheckShearMax = Math.Max(ctx.UnityCheckShear, ctx.UnityCheckBearing);
		}

		/// <summary>
		/// Calculates the Unity Check for Tension and Shear
		/// </summary>
		void InteractionTensionShearExt()
		{
			// Example: ratios of 0.6 in tension and 0.7 in shear give 0.36 + 0.49 = 0.85. Only
			// bolt shear enters this sum, not bearing.
			ctx.InteractionTensionShear = Math.Pow(ctx.BoltTensionForce / ctx.BoltTensionResistance, 2) + Math.Pow(ctx.BoltShearForce / ctx.BoltShearResistance, 2);
		}

		/// <summary>
		/// Finds the maximum of unitychecks for tension, shear and interaction (T+S)
		/// </summary>
		void MaxUnityCheckExt()
		{
			ctx.MaxUnityCheck = new[] { ctx.UnityCheckTension, ctx.UnityCheckShearMax, ctx.InteractionTensionShear }.Max();
		}

		/// <summary>
		/// Set checkparameter to value depending on unity check value
		/// </summary>
		void CheckStatusExt()
		{
			// A maximum of exactly 1 passes.
			ctx.CheckStatus = (ctx.MaxUnityCheck > 1) ? false : true;
		}
	}
}
