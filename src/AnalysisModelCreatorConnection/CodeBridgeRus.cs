/*
 * Supplies the factors and resistances for SteelRU settings to the connection analysis through the
 * ICodeBridge members. Bolt and weld formulas are delegated to GenericCalculatorSNIP, and
 * ServiceFactorGammaC is read from the settings on each call. For preloaded bolts, the
 * friction-side factor combines two parts: a slip service factor, the smallest found across all
 * connectors, and a tightening coefficient chosen by the configured preload load type. Members
 * that depend on the material require the RUS steel and welding types and throw when given others.
 */
using System;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;
using MathNet.Numerics;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.RUS;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using static AnalysisModelCreatorConnection.GenericCalculators.GenericCalculatorSNIP;
using static AnalysisModelCreatorConnection.GenericCalculators.GenericCalculatorCommon;

namespace AnalysisModelCreatorConnection
{
	public class CodeBridgeRUS : ICodeBridge
	{
		private readonly SteelRU steelSettings;

		public CodeBridgeRUS(SteelRU steelSettings)
		{
			ArgumentNullException.ThrowIfNull(steelSettings);

			this.steelSettings = steelSettings;
		}


		public double ConcreteFc(IMatConcrete matConcrete)
		{
			if (matConcrete == null)
				return 0.0;
			return matConcrete.Fc;
		}

		public double BoltShearResistance(bool shearPlaneThread, BoltData boltData)
		{
			double gamma = steelSettings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC;

			return GenericCalculators.GenericCalculatorSNIP.BoltShearResistance(boltData.Fyb, boltData.Fub, boltData.BoltAssemblyName, boltData.FastenersCount, boltData.GrossArea, gamma);
		}

		public double GetInteractionCoeff()
		{
			return 1.0;
		}

		public double BoltPreloadForce(BoltData boltData, double frictionCoeff)
		{
			return CalculatorGeneral.GetPreloadedForce(boltData.Fub, boltData.TensionArea);
		}

		public double GetBoltTighteningCoeff(double boreHole, double diameter, double slipResCoeff)
		{
			PreloadedBoltsLoadTypeSNIP preloadBoltType = steelSettings.Calculation.Analysis.AnalysisGeneral.PreloadedBoltsLoadType;

			return GenericCalculators.GenericCalculatorSNIP.GetBoltTighteningCoeff(boreHole, diameter, preloadBoltType, slipResCoeff);
		}

		/// <summary>
		/// Compares the diameter for an exact floating-point match against five listed diameters,
		/// each with a fixed tension. Any other diameter, even one off by rounding, falls back to
		/// TensionArea × 600 MPa; for example, a tension area of 0.000245 gives 147000.
		/// </summary>
		protected double GetMinimumPreBoltTension(BoltData boltData)
		{
			double diameter = boltData.Diameter;

			if (diameter == 0.016) return 95000.0;
			if (diameter == 0.02) return 145000.0;
			if (diameter == 0.024) return 210000.0;
			if (diameter == 0.03) return 335000.0;
			if (diameter == 0.036) return 490000.0;

			return boltData.TensionArea * ConvertUnits.MpaToNm2(600.0);
		}

		/// <summary>
		/// Finds the smallest friction-joint service factor among the connectors for which a
		/// preloaded-bolt count on common plates is found. Because it starts at 1.0, the result
		/// never exceeds 1.0, and with no such connector it stays 1.0.
		/// </summary>
		private double GetSlipResistanceGammaB(BoltData boltData)
		{
			double gammaBf = 1.0;

			foreach (IConnector connector in boltData.AllConnectors.Values)
			{
				if (UtilSNIP.GetNumberOfPreBoltsOnCommonPlates(connector.UniqueId, boltData.AllConnectedPlatesConnector, out int count))
				{
					double coef = UtilSNIP.GetFrictionJointServiceFactor(count);
					if (coef < gammaBf)
					{
						gammaBf = coef;
					}
				}
			}

			return gammaBf;
		}

		/// <summary>
		/// The factor is gammaB × ServiceFactorGammaC / tightening coefficient. For example, 0.9 ×
		/// 1.0 / 1.17 gives about 0.77.
		/// </summary>
		public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
		{
			double gammaB = GetSlipResistanceGammaB(boltData);
			double boltTighteningCoeff = GetBoltTighteningCoeff(boltData.BoreHole, boltData.Diameter, frictionCoeff);
			double serviceFactorGammaC = steelSettings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC;

			return gammaB * serviceFactorGammaC / boltTighteningCoeff;
		}

		public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
		{
			return 1.0;
		}
		/// <summary>
		/// Preloaded bolts return 0.7 × Fub × tension area with no factor applied; Fub 1100 MPa and
		/// 245 mm² give about 188.7 kN. Only ordinary bolts go through the SNIP formula with
		/// ServiceFactorGammaC.
		/// </summary>
		public double BoltTensionResistance(BoltData boltData, IOpenAnchorGrid anchorGrid, IConnector connector)
		{
			// preload force - used for prying
			if (boltData.IsPreloadedBolt)
				return boltData.Fub * boltData.TensionArea * 0.7;

			// ordinary bolt
			double gamma = steelSettings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC;

			return GenericCalculators.GenericCalculatorSNIP.BoltTensionResistance(boltData.Fub, boltData.TensionArea, gamma);
		}

		public void GetFrictionFactors(out double alpha, out double gamma)
		{
			alpha = 1.0;
			gamma = 1.0;
		}

		/// <summary>
		/// The ratio is (1/0.707) × steelFu / weldFu. For example, 490 and 410 MPa give about 1.69.
		/// </summary>
		public double WsMax(IWeld weld, double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu)
		{
			return 1.0 / 0.707 * (steelFu / weldFu);
		}

		public double HorizontalTyingCoeffMu()
		{
			return 1.0;
		}
		/// <summary>
		/// The overstrength factor applies only to IMatSteelRUS materials whose GammaOVfy is at
		/// least 1.0. All other cases, including a null material, return 1.0.
		/// </summary>
		public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
		{
			double factor = 1.0;
			if (appOver)                  // Use overstrength to measure resistances
			{
				IMatSteelRUS mss = mat as IMatSteelRUS;
				if (mss != null && mss.GammaOVfy >= 1.0)
				{
					factor *= mss.GammaOVfy;
				}
			}

			return factor;
		}

		/// <summary>
		/// The bounds are inclusive and in N/m². For example, fy of 500 MPa at this thickness falls
		/// in the third band and gives 0.86.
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

		public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue)
		{
			return defValue;
		}
		public double WeldSigmaLimit(IWeldData weldData)
		{
			// The weld material must carry an IWeldingMaterialRUS, otherwise ArgumentException is
			// thrown. The welding type and position are passed to WeldLimitResistance along with
			// the weld size, length and ServiceFactorGammaC, which is used as betaW.
			IWeldingMaterialRUS welding = weldData.Weld.Material.WeldingMaterial as IWeldingMaterialRUS;
			if (welding == null)
			{
				throw new ArgumentException("Invalid weld material", "weldData");
			}

			double betaW = steelSettings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC;

			return WeldLimitResistance(
				weldData.Fuw,
				weldData.ConnectedMatFu,
				weldData.Size,
				weldData.Length,
				welding.WeldingType,
				welding.GetWeldPosition(),
				betaW);
		}

		/// <summary>
		/// Returns 0.97 whatever default is passed in.
		/// </summary>
		public double HardeningCoefficient(double defValue)
		{
			return 0.97;
		}
		public IMaterial GetCriticalMaterial(IWeld wld)
		{
			return wld.Material;
		}

		/// <summary>
		/// Anchor bending resistance is 0.8 × fy × the plastic section modulus for diameter d.
		/// </summary>
		public double MrdAnchor(double d, IConnector connector)
		{
			double wplan = GetConnectorPlasticSectionModulus(d);
			return 0.8 * connector.Properties.fy * wplan;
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
			return 1.0;
		}

		public int Mtype()
		{
			return (int)ePbushType.RigidLin;
		}

		public double WeldClwFactor()
		{
			return 1.0;
		}

		public double SizeFactorCoeff(double sizeFactor)
		{
			return 1.0;
		}

		public double GetDesignYieldStrength(IMatSteel material, double plateThickness)
		{
			if (material == null)
				throw new InvalidParameterException();

			return material.GetFy(plateThickness) * GetMaterialSafetyFactorForYieldStrength(material, plateThickness);
		}

		/// <summary>
		/// The factor is ServiceFactorGammaC / GammaM of the material; 1.0 / 1.025 turns fy 345 MPa
		/// into about 336.6 MPa in GetDesignYieldStrength. Steel that is not IMatSteelRUS throws
		/// InvalidParameterException, so GetDesignYieldStrength throws too.
		/// </summary>
		public double GetMaterialSafetyFactorForYieldStrength(IMatSteel material, double plateThickness)
		{
			var steelRu = material as IMatSteelRUS;
			if (steelRu == null)
				throw new InvalidParameterException();

			return steelSettings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC / steelRu.GammaM;
		}

		public void UpdateFrictionData(AnalysisModel.IPBush20 pbush, AnalysisModel.IMeshSetup meshSetup)
		{

		}

		public double AnchorShearResistance(BoltData boltData, IConnector connector, IOpenAnchorGrid anchorGrid)
		{
			// Anchor shear is the connector's tensile area times its fu, both read from the
			// connector argument.
			return connector.Properties.ConnectorTensileArea * connector.Properties.fu;
		}
	}
}
