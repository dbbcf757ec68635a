/*
 * Supplies Australian steel-code factors and resistances to the connection analysis through
 * ICodeBridge. Capacity factors are read from the SteelAUS settings on each call and always
 * multiply the nominal value, with no separate allowable-stress path. Bolt tension may defer to
 * BoltPreloadForce, which combines a minimum-tension table with a slotted-hole factor, while
 * anchor tension takes its capacity factor from the configured anchor calculation mode.
 * UpdateFrictionData rewrites the spring properties of a bolt element from its preload, friction
 * coefficient and stiffness.
 */
using System;
using AnalysisModel;
using AnalysisModelCreatorConnection.GenericCalculators;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.AUS;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using MathNet.Numerics;


namespace AnalysisModelCreatorConnection
{
    public class CodeBridgeAUS : ICodeBridge
    {
        /// <summary>
        /// Source of every capacity factor; the factors are read through this reference on each
        /// call, not copied into fields.
        /// </summary>
        private readonly SteelAUS steelSettings;

        public CodeBridgeAUS(SteelAUS steelSettings)
        {
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.steelSettings = steelSettings;
        }

        public double ConcreteFc(IMatConcrete matConcrete)
        {
            if(matConcrete == null)
            {
                return 0;
            }
            return matConcrete.Fc;
        }

        public double BoltShearResistance(bool shearPlaneThread, BoltData boltData)
        {
            // AS 4100- 2020 - 9.2.2.2
            double Fuf = boltData.Fub;
            // Gross area is the effective shear area unless threads lie in the shear plane.
            double Ae = boltData.GrossArea;
            if(shearPlaneThread == true)
            {
                // With threads in the shear plane, the tensile area is converted to mm², passed
                // through a quadratic fit and converted back to m² to serve as Ae.
                Ae = ((0.000016300 * Math.Pow(boltData.TensionArea* 1e6,2 ) + 0.91682 * boltData.TensionArea * 1e6 - 0.85375))/1.0e6;
            }
            double Kf = GenericCalculatorAUS.BoltShearFillersReductionFactorAUS(boltData.AllConnectedPlatesConnector[boltData.Connector.UniqueId], boltData.FillerPlatesIDs);
            // E.g. Fub 830e6, gross area 314.16e-6, phi 0.8 and Kf 1 give 0.62 × 0.8 × 830e6 ×
            // 314.16e-6 ≈ 129.3e3 N.
            return 0.620 * this.steelSettings.Calculation.Analysis.CodeFactors.BoltsInTensionAndShear * Kf * Fuf * Ae;
        }

        public double GetInteractionCoeff()
        {
            // Fixed at 1; the AISC bridge returns 1.3.
            return 1;
        }
        public double BoltPreloadForce(BoltData boltData, double frictionCoeff)
        {
            // AS 4100- 2020 - 15.4.2.7
            // table 15.3 - minimum bold tension
            double Ti = this.GetMinimumPreBoltTension(boltData);
            // Minimum pretension from the table, reduced for long slotted holes.
            return CodeBridgeAUS.GetFactorForDifferentHoleTypes(boltData) * Ti;
        }

        public static double GetFactorForDifferentHoleTypes(BoltData boltData)
        {
            double d_h = boltData.BoreHole;
            double d_b = boltData.Diameter;
            double s = boltData.MaxSlottedSizeFactor;
            // A size factor above 1 marks a long slot; otherwise the factor is 1.
            bool iSLongSlot = (s > 1);
            if (iSLongSlot)
            {
                // E.g. d_b 0.020 gives a threshold of max(0.0266, 0.030) = 0.030; with d_h 0.022
                // and s 1.3, 0.0286 is within it, so 0.85.
                double test = Math.Max(1.33 * d_b, d_b + 0.01);
                if (s * d_h <= test)
                {
                    return 0.85;
                }
                else
                {
                    return 0.7;
                }
            }
            return 1;
        }

        protected double GetMinimumPreBoltTension(BoltData boltData)
        {
            // AS 4100- 2020 - 15.4.2.7
            // table 15.3 - minimum bold tension
            if (boltData.Fub >= 1040e6)
            {
                // Diameter in metres is matched exactly against the listed sizes; other sizes use
                // tensile area times 830e6 or 600e6. E.g. 0.020 with Fub 830e6 gives 145e3 N, and
                // 0.022 with area 303e-6 gives 181.8e3 N.
                switch (boltData.Diameter)
                {
                    case 0.016: return 130e3;
                    case 0.020: return 205e3;
                    case 0.024: return 295e3;
                    case 0.030: return 465e3;
                    case 0.036: return 680e3;
                    default: return boltData.TensionArea * 830e6;
                }
            }
            else
            {
                switch (boltData.Diameter)
                {
                    case 0.016: return 95e3;
                    case 0.020: return 145e3;
                    case 0.024: return 210e3;
                    case 0.030: return 335e3;
                    case 0.036: return 490e3;
                    default: return boltData.TensionArea * 600e6;
                }
            }
        }

        public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
        {
            return 1;
        }

        public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
        {
            // Returns the caller's preload factor unchanged; the AISC bridge returns 1.
            return factorPreloadBolt;
        }

        public double BoltTensionResistance(BoltData boltData, IOpenAnchorGrid anchorGrid, IConnector connector)
        {
            // Preloaded bolts are tested first, so a preloaded anchor takes this path.
            if (boltData.IsPreloadedBolt)
            {
                return boltData.FactorPreloadedBolt * BoltPreloadForce(boltData, 1);
            }

            if (boltData.IsAnchor)
            {
                // Anchor tension is the factor chosen by the calculation mode times tensile area
                // times Fub.
                return GetAnchorTensileResistance(GetFactorForAnchorTensileResistance(this.steelSettings.Calculation.Analysis.ConcreteBlock.AnchorTensileCalculation, boltData.Fyb, boltData.Fub, steelSettings), boltData.TensionArea, boltData.Fub);
            }

            // Plain bolts use phi times Fub times tensile area.
            return this.steelSettings.Calculation.Analysis.CodeFactors.BoltsInTensionAndShear * boltData.Fub * boltData.TensionArea;
        }

        /// <summary>
        /// Calculates the anchor tensile resistance.
        /// </summary>
        /// <param name="phi">Capacity factor to determine the anchor failure</param>
        /// <param name="anchorTensileArea">The anchor tensile area.</param>
        /// <param name="anchorUltimateStrength">The anchor ultimate strength.</param>
        /// <returns>The anchor tensile resistance which it is possible to apply.</returns>
        public static double GetAnchorTensileResistance(double phi, double anchorTensileArea, double anchorUltimateStrength)
        {
            return phi * anchorTensileArea * anchorUltimateStrength;
        }

        /// <summary>
        /// When tension failure in anchor arises
        /// 6.2.2 Annex D 4.4
        /// </summary>
        /// <param name="anchorYieldStrength">The anchor yield strength.</param>
        /// <param name="anchorUltimateStrength">The anchor ultimate strength.</param>
        /// <returns>Capacity factor to determine the anchor failure.</returns>
        public static double GetCapacityFactorForAnchorTensionFailure(double anchorYieldStrength, double anchorUltimateStrength)
        {
            // E.g. fy 250e6 and fu 400e6 give 5 × 250 / (6 × 400) ≈ 0.521; when fy equals fu,
            // 0.833 is capped at 5/7 ≈ 0.714.
            return Math.Min(5 * anchorYieldStrength / (6 * anchorUltimateStrength), 5.0/7.0);
        }

        public static double GetFactorForAnchorTensileResistance(AnchorTensileCalculationAUS anchorTensileCalculation, double anchorYieldStrength, double anchorUltimateStrength, SteelAUS steelSettings)
        {
            // The Compression mode derives the factor from the anchor strengths, while
            // BreakoutAndSteel uses the bolt tension and shear factor.
            if (anchorTensileCalculation == AnchorTensileCalculationAUS.Compression)
            {
                return GetCapacityFactorForAnchorTensionFailure(anchorYieldStrength, anchorUltimateStrength);
            }
            if (anchorTensileCalculation == AnchorTensileCalculationAUS.BreakoutAndSteel)
            {
                return steelSettings.Calculation.Analysis.CodeFactors.BoltsInTensionAndShear;
            }
            // Any other mode throws.
            throw new NotImplementedException("CodeBridgeAUS - not implemented case in GetFactorForAnchorTensileResistance");
        }

        public void GetFrictionFactors(out double alpha, out double gamma)
        {
            // No friction scaling: both factors are 1.
            alpha = 1;
            gamma = 1;
        }
        public double HorizontalTyingCoeffMu()
        {
            return 1;
        }


        public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
        {
            double coeff = 1;

            if(appOver)
            {
                var matAus = mat as IMatSteelAUS;
                // Applies only with appOver and an AUS material whose PhiOMFy is at least 1; e.g.
                // 1.2 gives 0.9 × 1.2 = 1.08, and every other case gives 1.
                if ( matAus != null && matAus.PhiOMFy >= 1)
                {
                    var au_PHIf = 0.9;
                    coeff = au_PHIf *matAus.PhiOMFy;
                }
            }

            return coeff;
        }

        public double HssFyReduction(IMatSteel mat, double thick)
        {
            //AS 4100 - 3.3.5 - Reduction factor for HSS post buckling of walls
            double fy = mat.GetFy(thick);

            // Thresholds are in Pa and inclusive; e.g. fy 355e6 gives 1.0 and 356e6 gives 0.9.
            if (fy <= 355e6)
                return 1.0;
            else if (fy <= 460e6)
                return 0.9;
            else if (fy <= 550e6)
                return 0.86;
            else
                return 0.8;
        }

        public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue)
        {
            return defValue;
        }

        public double WeldSigmaLimit(IWeldData weldData)
        {
            // E.g. Fuw 480e6 with a weld factor of 0.8 gives 0.6 × 480e6 × 0.8 = 230.4e6.
            return 0.60 * weldData.Fuw * this.steelSettings.Calculation.Analysis.CodeFactors.Welds;
        }

        public double HardeningCoefficient(double defValue)
        {
            // Returns 0.97 whatever default is passed.
            return 0.97;
        }

        public double WeldClwFactor()
        {
            return 1;
        }

        public double WsMax(IWeld weld, double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu)
        {
            return 1.6;
        }

        public IMaterial GetCriticalMaterial(IWeld wld)
        {
            return wld.Material;
        }

        public double MrdAnchor(double d, IConnector connector)
        {
            var WMox = GenericCalculatorCommon.GetConnectorPlasticSectionModulus(d);
            // Same plastic-moment formula as the AISC bridge, with the ply-in-bearing factor as
            // the yield factor.
            return GetMaterialSafetyFactorForYieldStrength() * connector.Properties.fy * WMox;
        }

        public int Wtype(IWeld weld)
        {
            return 3;
        }

        public double WtypeC1(IWeldData weldData)
        {
            return 1;
        }

        public double WtypeC2(IWeldData weldData)
        {
            return 1;
        }

        public int Mtype()
        {
            // Fixed at 2; the AISC bridge returns 3.
            return 2;
        }

        public double SizeFactorCoeff(double sizeFactor)
        {
            return 1;
        }

        public double GetDesignYieldStrength(IMatSteel material, double plateThickness)
        {
            if(material == null)
            {
                throw new InvalidParameterException();
            }
            return material.GetFy(plateThickness) * GetMaterialSafetyFactorForYieldStrength(material, plateThickness);
        }

        public double GetMaterialSafetyFactorForYieldStrength(IMatSteel material, double plateThickness)
        {
            return GetMaterialSafetyFactorForYieldStrength();
        }
        private double GetMaterialSafetyFactorForYieldStrength()
        {
            return this.steelSettings.Calculation.Analysis.CodeFactors.StructuralSteelPlyInBearing;
        }

        public void UpdateFrictionData(IPBush20 pbush, IMeshSetup meshSetup)
        {
            // Overwrites the element's settings, switching its friction flag off.
            pbush.Mmm = 1.01;
            pbush.Mtype = 3;
            pbush.Fric = false;

            // FLS must be set before d, which is the elastic slip at that force; Uls allows three
            // times it, and KS must be non-zero. E.g. Fpre 145e3, Mu 0.35 and KS 1e9 give FLS ≈
            // 49.7e3, d ≈ 4.97e-5 and Uls ≈ 1.49e-4.
            pbush.FLS = pbush.Fpre * pbush.Mu * 0.98;
            double d = pbush.FLS / pbush.KS;
            pbush.Uls = 3 * d;
        }

        public double AnchorShearResistance(BoltData boltData, IConnector connector, IOpenAnchorGrid anchorGrid)
        {
            // Shear resistance is tensile area times fu, with no capacity factor.
            return connector.Properties.ConnectorTensileArea * connector.Properties.fu;
        }
    }

}
