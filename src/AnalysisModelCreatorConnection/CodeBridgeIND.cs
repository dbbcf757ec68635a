/*
 * Supplies the factors and resistances for SteelIND settings to the connection analysis through
 * the ICodeBridge members. The constructor reads GammaMb, GammaMf and GammaM0 from the settings
 * once, and the bolt and anchor members pass them to the static GenericCalculatorIS and
 * GenericCalculatorCommon helpers. Many members return fixed values such as 1.0 or hand back their
 * default unchanged. The yield-strength, high-strength-steel, weld-limit and friction members
 * derive their values from material data or settings.
 */
using System;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;
using MathNet.Numerics;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.IND;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using static AnalysisModelCreatorConnection.GenericCalculators.GenericCalculatorIS;
using static AnalysisModelCreatorConnection.GenericCalculators.GenericCalculatorCommon;

namespace AnalysisModelCreatorConnection
{
	public class CodeBridgeIND : ICodeBridge
	{
		private readonly SteelIND steelSettings;
		private readonly double gammaMb;
		private readonly double gammaMf;
		private readonly double gammaM0;

		/// <summary>
		/// A null settings object throws ArgumentNullException before any factor is read. The three
		/// partial factors are copied into fields here, so later changes to the settings object do
		/// not reach the bolt members. GetMaterialSafetyFactorForYieldStrength instead reads
		/// GammaM0 from the settings on every call.
		/// </summary>
		public CodeBridgeIND(SteelIND steelSettings)
		{
			ArgumentNullException.ThrowIfNull(steelSettings);

			this.steelSettings = steelSettings;
			this.gammaMb = steelSettings.Calculation.Analysis.CodeFactors.GammaMb;
			this.gammaMf = steelSettings.Calculation.Analysis.CodeFactors.GammaMf;
			this.gammaM0 = steelSettings.Calculation.Analysis.CodeFactors.GammaM0;
		}

		public double BoltPreloadForce(BoltData boltData, double frictionCoeff)
		{
			return GetPreloadedForce(boltData.Fub, boltData.Connector.Properties.ConnectorTensileArea);
		}

		public double BoltShearResistance(bool shearPlaneThread, BoltData boltData)
		{
			return GenericCalculators.GenericCalculatorIS.BoltShearResistance(shearPlaneThread, boltData.Fub, boltData.Connector, gammaMb, boltData.ConnectorGripLength, boltData.AllConnectedPlatesConnector[boltData.Connector.UniqueId], boltData.FillerPlatesIDs);
		}

		/// <summary>
		/// Takes one of three paths, tested in order. Anchors combine a characteristic tension
		/// value with a partial factor built from Fyb and Fub. Preloaded bolts use GammaMf and
		/// GammaM0, and every other bolt uses GammaMb and GammaM0. A bolt flagged as both anchor
		/// and preloaded takes the anchor path, because that test comes first.
		/// </summary>
		public double BoltTensionResistance(BoltData boltData, IOpenAnchorGrid anchorGrid, IConnector connector)
		{
			if (boltData.IsAnchor)
			{
				double characteristicValueFactor = AnchorTensionResistanceCharacteristic(boltData.Fub, boltData.TensionArea);
				double partialSafetyFactor = PartialSafetyFactorForAnchorTensionResistance(boltData.Fyb, boltData.Fub);

				return AnchorDesignResistance(characteristicValueFactor, partialSafetyFactor);
			}

			if (boltData.IsPreloadedBolt)
				return PreloadedBoltTensionResistance(boltData.Connector, gammaMf, gammaM0);

			return GenericCalculators.GenericCalculatorIS.BoltTensionResistance(boltData.Connector, gammaMb, gammaM0);
		}

		public double HorizontalTyingCoeffMu()
		{
			return 1.0;
		}

		/// <summary>
		/// Returns GammaOVfy only when overstrength is requested, the material is an IMatSteelIND
		/// and that factor is at least 1.0. Every other case, including a null material, gives 1.0.
		/// </summary>
		public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
		{
			double factor = 1.0;
			if (appOver)                  // Use overstrength to measure resistances
			{
				IMatSteelIND mss = mat as IMatSteelIND;
				if (mss != null && mss.GammaOVfy >= 1.0)
				{
					factor *= mss.GammaOVfy;
				}
			}

			return factor;
		}

		/// <summary>
		/// The bounds are compared in N/m² and are inclusive. For example, fy of 420 MPa is above
		/// 355 and at most 460, so the result is 0.90, while exactly 355 MPa still gives 1.0.
		/// </summary>
		public double HssFyReduction(IMatSteel mat, double thick)
		{
			double fy = mat.GetFy(thick);
			if (fy <= ConvertUnits.MpaToNm2(355.0))
			{
				return 1.0;
			}
			else if (fy <= ConvertUnits.MpaToNm2(460.0))
			{
				return 0.90;
			}
			else if (fy <= ConvertUnits.MpaToNm2(550.0))
			{
				return 0.86;
			}
			else
			{
				return 0.80;
			}
		}

		public double ConcreteFc(IMatConcrete matConcrete)
		{
			if (matConcrete == null)
				return 0.0;
			return matConcrete.Fc;
		}
		public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
		{
			return 1.0;
		}

		public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
		{
			return 1.0;
		}

		public IMaterial GetCriticalMaterial(IWeld wld)
		{
			return wld.Material;
		}

		public void GetFrictionFactors(out double alpha, out double gamma)
		{
			alpha = 1.0;
			gamma = 1.0;
		}

		public double GetInteractionCoeff()
		{
			return 1.0;
		}

		public double HardeningCoefficient(double defValue)
		{
			return defValue;
		}

		public double MrdAnchor(double connectorDiameterReducedByThread, IConnector connector)
		{
			// Bending resistance uses the elastic section modulus of the thread-reduced diameter
			// together with fu. Its partial factor is the shear one, built from the connector's fy
			// and fu.
			double characteristicValueFactor = AnchorBendingResistanceCharacteristic(GetConnectorElasticSectionModulus(connectorDiameterReducedByThread), connector.Properties.fu);
			double partialSafetyFactor = PartialSafetyFactorForAnchorShearResistance(connector.Properties.fy, connector.Properties.fu);

			return AnchorDesignResistance(characteristicValueFactor, partialSafetyFactor);
		}

		public int Mtype()
		{
			return (int)ePbushType.RigidLin;
		}

		public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue)
		{
			return defValue;
		}

		public double WeldClwFactor()
		{
			return 1.0;
		}

		public double WeldSigmaLimit(IWeldData weldData)
		{
			// The limit is Fuw divided by √3 × 1.25 (about 2.165). For example, Fuw of 410 MPa
			// gives roughly 189 MPa.
			return weldData.Fuw / (Math.Sqrt(3.0) * 1.25);
		}

		public double WsMax(IWeld weld, double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu)
		{
			return 1.0;
		}

		public int Wtype(IWeld weld)
		{
			return (int)WsType.StressesWithLoadingScale;
		}

		public double WtypeC1(IWeldData weldData)
		{
			return 1.0;
		}

		public double WtypeC2(IWeldData weldData)
		{
			return 3.0;
		}

		public double SizeFactorCoeff(double sizeFactor)
		{
			return 1.0;
		}

		/// <summary>
		/// The result is fy at the plate thickness times 1/GammaM0; fy 250 MPa with GammaM0 1.10
		/// gives about 227 MPa. A null material throws InvalidParameterException before GetFy is
		/// reached.
		/// </summary>
		public double GetDesignYieldStrength(IMatSteel material, double plateThickness)
		{
			if (material == null)
				throw new InvalidParameterException();

			return material.GetFy(plateThickness) * GetMaterialSafetyFactorForYieldStrength(material, plateThickness);
		}

		public double GetMaterialSafetyFactorForYieldStrength(IMatSteel material, double plateThickness)
		{
			return 1.0 / steelSettings.Calculation.Analysis.CodeFactors.GammaM0;
		}

		public void UpdateFrictionData(AnalysisModel.IPBush20 pbush, AnalysisModel.IMeshSetup meshData)
		{
			// FLS is computed from the Fpre and Mu already on the bush, e.g. Fpre 100 kN, Mu 0.3
			// and ServiceFactor_Mf 1.25 give 24 kN. The Mtype written here matches what Mtype()
			// returns.
			pbush.Mmm = 1.01;
			pbush.Mtype = (int)ePbushType.RigidLin;

			// dont use friction capacity
			pbush.Fric = false;

			// basicaly Code factor 'mu' / service factor 'MF'
			pbush.FLS = pbush.Fpre * pbush.Mu / meshData.ServiceFactor_Mf;
		}

		/// <summary>
		/// The support coefficient is fixed at 1.0, and the characteristic strength comes from the
		/// bolt's tension area and Fub. The final step combines it with a partial factor, the same
		/// way the anchor tension path does.
		/// </summary>
		public double AnchorShearResistance(BoltData boltData, IConnector connector, IOpenAnchorGrid anchorGrid)
		{
			double supportCoefficient = 1.0;
			double characteristicShearStrength = AnchorShearStrengthCharacteristic(boltData.TensionArea, boltData.Fub);
			double characteristicShearForce = AnchorShearResistanceCharacteristic(supportCoefficient, characteristicShearStrength);
			double partialSafetyFactor = PartialSafetyFactorForAnchorShearResistance(boltData.Fyb, boltData.Fub);

			return AnchorDesignResistance(characteristicShearForce, partialSafetyFactor);
		}
	}
}
