/*
 * Supplies the code-specific factors and resistances behind ICodeBridge from the SteelCAN settings
 * given at construction, which are the only state and are read for the bolt, weld and structural
 * steel phi factors and the fusion-face flag. Bolt preload scales Fub and gross area by a grade
 * and friction factor from FactorCs. Weld checks share UseDirectionalStrengthIncreaseForWeld to
 * pick the weld type. Design yield strength multiplies fy by the same phi used for anchor bending.
 * Many members return fixed factors of 1.0.
 */
using AnalysisModel;

using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.Canadian;

using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

using AnalysisModelCreatorConnection.GenericCalculators;

using System;
using System.Linq;

using MathNet.Numerics;

using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

namespace AnalysisModelCreatorConnection
{
	public class CodeBridgeCAN : ICodeBridge
	{
		public CodeBridgeCAN(SteelCAN steelSettings)
		{
			ArgumentNullException.ThrowIfNull(steelSettings);
			this.steelSettings = steelSettings;
		}

		readonly SteelCAN steelSettings;

		public double ConcreteFc(IMatConcrete matConcrete) => matConcrete?.Fc ?? 0.0;

		public double BoltShearResistance(bool shearPlaneThread, BoltData boltData)
		{
			// Result is 0.6·phib·ashear·Fub·GrossArea; for phib 0.8 with the thread in the plane,
			// that is 0.336·Fub·GrossArea instead of 0.48 without it.
			double fn = boltData.Fub;
			double ashear = 1.0;
			if (shearPlaneThread == true)
			{
				ashear = 0.7; // in case that thread is in shear plane
			}

			return (0.6 * steelSettings.Calculation.Analysis.CodeFactors.BoltsPhib) * ashear * fn * boltData.GrossArea;
		}

		public double GetInteractionCoeff() => 1.0;

		public double BoltPreloadForce(BoltData boltData, double frictionCoeff)
		{
			double fn = boltData.Fub;
			// For friction 0.35 and grade "A490", FactorCs gives 0.92, so preload is
			// 0.53·0.92·Fub·GrossArea, about 0.488·Fub·GrossArea.
			double cs = FactorCs(boltData.GradeName, frictionCoeff);
			return 0.53 * cs * fn * boltData.GrossArea;
		}

		/// <summary>
		/// Friction below 0.52 picks the lower set of factors. Grades are matched by substring with
		/// A325 tested before A490, and any other grade gets the lowest factor.
		/// </summary>
		double FactorCs(string gradeName, double firctionCoeff)
		{
			double om = 1.0;
			if (firctionCoeff < 0.52)
			{
				if (gradeName.Contains("A325"))
					om = 1.0;
				else if (gradeName.Contains("A490"))
					om = 0.92;
				else // some other bolt material
					om = 0.78;
			}
			else
			{
				if (gradeName.Contains("A325"))
					om = 1.04;
				else if (gradeName.Contains("A490"))
					om = 0.96;
				else // some other bolt material
					om = 0.81;
			}

			return om;
		}

		public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff) => 1.0;

		public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff) => 1.0;

		public double BoltTensionResistance(BoltData boltData, IOpenAnchorGrid anchorGrid, IConnector connector) => 0.75 * steelSettings.Calculation.Analysis.CodeFactors.BoltsPhib * boltData.Fub * boltData.GrossArea;

		public void GetFrictionFactors(out double alpha, out double gamma)
		{
			alpha = 1.0;
			gamma = 1.0;
		}

		public double HorizontalTyingCoeffMu() => 1.0;

		public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
		{
			// Stays 1.0 unless overstrength is requested and the material carries an Ry of at
			// least 1.0. Smaller Ry values are ignored rather than reducing capacity.
			double omRy = 1.0;
			if (appOver)
			{
				if (mat is IMatSteelCAN matS)
				{
					if (matS.Ry >= 1.0)
						omRy *= matS.Ry;
				}
			}

			return omRy;
		}

		public double HssFyReduction(IMatSteel mat, double thick)
		{
			// Bands are closed on the upper bound: 360e6 returns 1.0 and 400e6 returns 0.9.
			double fy = mat.GetFy(thick);

			if (fy <= 360e6)
				return 1.0;

			if (fy <= 460e6)
				return 0.9;

			if (fy <= 550e6)
				return 0.86;

			return 0.8;
		}

		public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue) => defValue;

		public double WeldSigmaLimit(IWeldData weldData) => 0.67 * weldData.Fuw * steelSettings.Calculation.Analysis.CodeFactors.WeldPhiw;

		public double HardeningCoefficient(double defValue) => 0.75;

		public double WeldClwFactor() => 1.0;

		public double WsMax(IWeld weld, double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu)
		{
			// With the fusion-face flag on, steelFu 450 and weldFu 490 give 0.918 for PJP welds
			// and 0.918/0.707 ≈ 1.299 for the others; with it off, the limit is a fixed 1.6.
			if (steelSettings.Calculation.Analysis.AnalysisGeneral.BaseMetalCapacityAtFusionFace == true)
			{
				if(weld.WeldType.IsPJP() == true)
				{
					return (steelFu / weldFu);
				}
				else
				{
					return (1.0 / 0.707) * (steelFu / weldFu);
				}
			}
			else
			{
				return 1.6;
			}
		}

		public IMaterial GetCriticalMaterial(IWeld wld) => wld.Material;

		public double MrdAnchor(double d, IConnector connector)
		{
			// Plastic modulus from diameter d, times the structural steel phi and the connector
			// fy.
			double W = GenericCalculatorCommon.GetConnectorPlasticSectionModulus(d);
			return GetMaterialSafetyFactorForYieldStrength() * connector.Properties.fy * W;
		}

		public int Wtype(IWeld weld)
		{
			// Type 2 marks welds that get the directional strength increase, and 3 marks those
			// that do not.
			bool useDirectionalStrengthIncreaseForWeld = UseDirectionalStrengthIncreaseForWeld(weld.ToOpenWeld());
			return useDirectionalStrengthIncreaseForWeld ? 2 : 3;
		}

		static bool IsSingleSidedFilletWeldAndNotParrallelConnectedPlates(IOpenWeld weld)
		{
			// Reads only the first two connected parts, both taken as plates.
			var plateA = weld.ConnectedParts[0] as IPlate;
			var plateB = weld.ConnectedParts[1] as IPlate;
			return !plateA.IsParallelTo(plateB) && weld.WeldType.IsOneSideFillet();
		}

		public static bool UseDirectionalStrengthIncreaseForWeld(IOpenWeld weld)
		{
			// A fillet weld touching a rod beam qualifies at once, before the PJP and
			// one-sided-fillet checks.
			if (weld.WeldType.IsFillet())
			{
				if (weld.ConnectedParts.Any(cp => cp is IConnectedBeam b && b.IsRod()))
					return true;
			}

			return !weld.WeldType.IsPJP() && !IsSingleSidedFilletWeldAndNotParrallelConnectedPlates(weld);
		}

		public double WtypeC1(IWeldData weldData) => 1.0;

		public double WtypeC2(IWeldData weldData) => 1.0;

		public int Mtype() => 2;

		public double SizeFactorCoeff(double sizeFactor) => 1.0;

		public double GetDesignYieldStrength(IMatSteel material, double plateThickness)
		{
			if (material == null)
			{
				throw new InvalidParameterException();
			}

			// fy at this thickness times StructuralSteelPhi; the material and thickness arguments
			// of the factor method do not change it.
			return material.GetFy(plateThickness) * GetMaterialSafetyFactorForYieldStrength(material, plateThickness);
		}

		public double GetMaterialSafetyFactorForYieldStrength(IMatSteel material, double plateThickness)
		{
			return GetMaterialSafetyFactorForYieldStrength();
		}

		private double GetMaterialSafetyFactorForYieldStrength()
		{
			return steelSettings.Calculation.Analysis.CodeFactors.StructuralSteelPhi;
		}

		/// <summary>
		/// No friction adjustment, so the bush keeps whatever values it already holds.
		/// </summary>
		public void UpdateFrictionData(IPBush20 pbush, IMeshSetup meshSetup)
		{
		}

		public double AnchorShearResistance(BoltData boltData, IConnector connector, IOpenAnchorGrid anchorGrid)
		{
			// Tensile area times fu, with no phi factor applied.
			return 
				connector.Properties.ConnectorTensileArea *
				connector.Properties.fu;
		}
	}
}
