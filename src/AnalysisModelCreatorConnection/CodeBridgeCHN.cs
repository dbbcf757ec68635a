/*
 * Implements ICodeBridge for SteelCHN settings, passing most resistances to GenericCalculatorCHN
 * and UtilCHN and taking partial factors GammaRsN and GammaRsV from the settings held since
 * construction. Tension resistance branches on preloaded bolt, anchor or plain bolt. Design yield
 * strength comes from the material's tabled design value through the safety factor ratio.
 * UpdateFrictionData writes new slip values into the bush it receives.
 */
using AnalysisModel;

using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.CHN;

using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

using AnalysisModelCreatorConnection.GenericCalculators;

using System;

using MathNet.Numerics;

using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

namespace AnalysisModelCreatorConnection
{
	public class CodeBridgeCHN : ICodeBridge
	{
		public CodeBridgeCHN(SteelCHN steelSettings)
		{
			ArgumentNullException.ThrowIfNull(steelSettings);
			this.steelSettings = steelSettings;
		}

		readonly SteelCHN steelSettings;

		public double BoltPreloadForce(BoltData boltData, double frictionCoeff)
			=> GenericCalculatorCHN.GetPreloadedForce(boltData.Connector);

		public double BoltShearResistance(bool shearPlaneThread, BoltData boltData)
			=> GenericCalculatorCHN.BoltShearResistance(boltData.Fub, boltData.GrossArea);

		public double BoltTensionResistance(BoltData boltData, IOpenAnchorGrid anchorGrid, IConnector connector)
		{
			// Preload is tested first, so a preloaded anchor takes the preloaded bolt formula.
			if (boltData.IsPreloadedBolt)
			{
				return GenericCalculatorCHN.PreloadedBoltTensionResistance(boltData.Connector);
			}
			else
			{
				if (boltData.IsAnchor)
					return GenericCalculatorCHN.AnchorDesignResistance(
						GenericCalculatorCHN.AnchorTensionResistanceCharacteristic(boltData.Fyb, boltData.TensionArea),
						steelSettings.Calculation.Analysis.CodeFactors.GammaRsN);
				else
					return GenericCalculatorCHN.BoltTensionResistance(boltData.Fub, boltData.TensionArea);
			}
		}

		public double HorizontalTyingCoeffMu() => 1.0;

		public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
		{
			// The dissipative zone setting wins whenever present, ignoring mat and appOver;
			// ConnectionCoeff 1.2 with StrainHardeningFactor 1.1 gives about 1.09.
			if (dz != null)
				//The coefficient from the CHN code should not be allowed to be overwritten using settings in the code tab.
				return dz.ConnectionCoeff / dz.StrainHardeningFactor;
			else
				return 1.0;
		}

		public double HssFyReduction(IMatSteel mat, double thick)
		{			
			// Same bands as other codes except that the first ends at 355e6, so 358e6 already
			// returns 0.9.
			double fy = mat.GetFy(thick);
			if (fy <= 355e6)
				return 1.0;

			if (fy <= 460e6)
				return 0.9;

			if (fy <= 550e6)
				return 0.86;

			return 0.8;
		}

		public double ConcreteFc(IMatConcrete matConcrete) => matConcrete?.Fc ?? 0.0;

		public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff) => 1.0;

		public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
		{
			// The incoming factorPreloadBolt is ignored; the result is 0.9 times the connector's
			// slip reduction factor.
			double factorSlip = UtilCHN.GetShearResistanceReductionFactor(boltData.Connector);
			return 0.9 * factorSlip;
		}

		public IMaterial GetCriticalMaterial(IWeld wld) => wld.Material;

		public void GetFrictionFactors(out double alpha, out double gamma)
		{
			alpha = 1.0;
			gamma = 1.0;
		}

		public double GetInteractionCoeff() => 1.0;
		/// <summary>
		/// Fixed value, whatever defValue is passed.
		/// </summary>
		public double HardeningCoefficient(double defValue) => 0.97;
		public double MrdAnchor(double connectorDiameterReducedByThread, IConnector connector)
		{
			// Uses the elastic section modulus of the thread-reduced diameter, then applies the
			// shear partial factor GammaRsV.
			var mw = GenericCalculatorCHN.AnchorBendingResistanceCharacteristic(GenericCalculatorCommon.GetConnectorElasticSectionModulus(connectorDiameterReducedByThread), connector.Properties.fy);
			return GenericCalculatorCHN.AnchorDesignResistance(mw, steelSettings.Calculation.Analysis.CodeFactors.GammaRsV);
		}

		public int Mtype() => 2;
		public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue) => defValue;
		public double WeldClwFactor() => 1.0;
		public double WeldSigmaLimit(IWeldData weldData) => weldData.Fuw;
		public double WsMax(IWeld weld, double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu) => 1.0;
		public int Wtype(IWeld weld) => 3;
		public double WtypeC1(IWeldData weldData)
		{
			double alpha_f = 0.0;
			// alpha_f starts at zero and is filled in by reference before betaF is looked up.
			UtilCHN.GetFusionFaceAngle(weldData.ConnectedParts, ref alpha_f);

			var betaF = UtilCHN.GetWeldBetaF(weldData.WeldLoadTypeCHN, alpha_f);
			// Result is 1/betaF²; betaF 1.22 gives about 0.672.
			var wtypeCoeff = betaF * betaF;
			wtypeCoeff = 1.0 / wtypeCoeff;
			return wtypeCoeff;
		}

		public double WtypeC2(IWeldData weldData) => 1.0;
		public double SizeFactorCoeff(double sizeFactor) => 1.0;
		public double GetDesignYieldStrength(IMatSteel material, double plateThickness)
		{
			if (material == null)
			{
				throw new InvalidParameterException();
			}

			return material.GetFy(plateThickness) * GetMaterialSafetyFactorForYieldStrength(material, plateThickness);
		}

		public double GetMaterialSafetyFactorForYieldStrength(IMatSteel material, double plateThickness)
		{
			// The ratio of the tabled design strength to fy, so GetDesignYieldStrength returns the
			// tabled value itself; for example 305e6/355e6 ≈ 0.859. Materials that are not
			// IMatSteelCHN, including null, throw.
			return (material as IMatSteelCHN ?? throw new InvalidParameterException()).GetDesignYieldStrengthFromTable(plateThickness) / material.GetFy(plateThickness);
		}

		public void UpdateFrictionData(IPBush20 pbush, IMeshSetup meshSetup)
		{
			// set yield force of friction part
			pbush.Mmm = 1.01;
			pbush.Mtype = 3;
			pbush.Fric = false;

			// FLS must be set before gLS; Fpre 100e3 with Mu 0.45 gives FLS 44.1e3, and with KS
			// 1e9 gLS is 44.1e-6, so Uls is 132.3e-6.
			pbush.FLS = pbush.Fpre * pbush.Mu * 0.98;
			double gLS = pbush.FLS / pbush.KS;
			pbush.Uls = 3 * gLS;
		}

		public double AnchorShearResistance(BoltData boltData, IConnector connector, IOpenAnchorGrid anchorGrid)
		{
			// Characteristic shear from Fyb and tension area, then reduced by GammaRsV.
			var V_R = GenericCalculatorCHN.AnchorShearResistanceCharacteristic(boltData.Fyb, boltData.TensionArea);
			return GenericCalculatorCHN.AnchorDesignResistance(V_R, steelSettings.Calculation.Analysis.CodeFactors.GammaRsV);
		}
	}
}
