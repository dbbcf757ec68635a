/*
 * Supplies AISC-specific factors and resistances to the connection analysis through ICodeBridge,
 * choosing between LRFD and ASD once, at construction. The constructor reads the steel edition and
 * caches either the phi factors or the omega factors for bolts in tension and shear, slip
 * resistance and fillet welds. The set not chosen stays at zero, so each later method checks
 * IsLRFD to either multiply by phi or divide by omega. Bolt and weld resistances start from
 * nominal values in GenericCalculatorAISC, then apply that factor and, for bolts, a filler-plate
 * reduction. Anchor factors and the yield-strength factor are read from the settings at call time
 * instead of from the cached fields.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection.GenericCalculators;
using CI.StructModel.CodeEditions;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.American;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using MathNet.Numerics;
using System;

namespace AnalysisModelCreatorConnection
{
    public class CodeBridgeAISC : ICodeBridge
    {
        private readonly SteelUS steelSettings;

        /// <summary>
        /// American subcode is redundant at review because subcode is either ASD or LRFD
        /// </summary>
        private readonly SteelCodeEdition subcode;
        
        /// <summary>
        /// LRFD resistance factors, filled only when the edition is LRFD and left at zero
        /// otherwise.
        /// </summary>
        private readonly double phiTensileShear;
        private readonly double phiSlipResistance;
        private readonly double phiFilletWelds;

        /// <summary>
        /// ASD safety factors, filled only when the edition is ASD; they are divisors, so they may
        /// be read only on the ASD branch, where they are non-zero.
        /// </summary>
        private readonly double omegaTensileShear;
        private readonly double omegaSlipResistance;
        private readonly double omegaFilletWelds;


        public CodeBridgeAISC(SteelUS steelSettings, CI.StructModel.CodeEditions.ICodeEditionData codeEditionData)
        {
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            ArgumentNullException.ThrowIfNull(codeEditionData, nameof(codeEditionData));

            this.steelSettings = steelSettings;
            this.subcode = codeEditionData.SteelEdition;

            // An edition that is neither LRFD nor ASD is rejected here, so a constructed instance
            // is always one of the two and later else branches can read the omega fields.
            if (subcode.IsLRFD())
            {
                this.phiTensileShear = steelSettings.Calculation.Analysis.CodeFactors.LRFD.TensileAndShearStrengthBolts;
                this.phiSlipResistance = steelSettings.Calculation.Analysis.CodeFactors.LRFD.SlipResistantJoint;
                this.phiFilletWelds = steelSettings.Calculation.Analysis.CodeFactors.LRFD.FilletWelds;
            }
            else if (subcode.IsASD())
            {
                this.omegaTensileShear = steelSettings.Calculation.Analysis.CodeFactors.ASD.TensileAndShearStrengthBolts;
                this.omegaSlipResistance = steelSettings.Calculation.Analysis.CodeFactors.ASD.SlipResistantJoint;
                this.omegaFilletWelds = steelSettings.Calculation.Analysis.CodeFactors.ASD.FilletWelds;
            }
            else
            {
                throw new ArgumentException("Incorrect american subcode");
            }
        }

        public double ConcreteFc(IMatConcrete matConcrete)
        {
            // A missing concrete material yields 0 rather than an exception.
            if(matConcrete == null)
            {
                return 0;
            }
            return matConcrete.Fc;
        }

        public double BoltShearResistance(bool shearPlaneThread, BoltData boltData)
        {
            // Nominal shear comes from Fnv and gross area; each branch then applies its design
            // factor and the filler-plate reduction found through the connector's UniqueId.
            var result = GenericCalculatorAISC.BoltShearResistance(boltData.Fnv, boltData.GrossArea);
            if (this.IsLRFD())
            {
                result *= this.phiTensileShear;
                result *= GenericCalculatorAISC.BoltShearFillersReductionFactor(boltData.AllConnectedPlatesConnector[boltData.Connector.UniqueId], boltData.FillerPlatesIDs);
            }
            else
            {
                result /= this.omegaTensileShear;
                result *= GenericCalculatorAISC.BoltShearFillersReductionFactor(boltData.AllConnectedPlatesConnector[boltData.Connector.UniqueId], boltData.FillerPlatesIDs);
            }
            return result;
        }

        public double GetInteractionCoeff()
        {
            // Fixed at 1.3 whatever the subcode; the AUS bridge returns 1.
            return 1.3;
        }

        public double BoltPreloadForce(BoltData boltData , double frictionCoeff)
        {
            var result = GenericCalculatorAISC.BoltTensionResistance(boltData.Fnt, boltData.GrossArea);
            if (this.IsLRFD())
            {
                // The pretension Tb is scaled by 1.13, then by phi or 1/omega for slip and by the
                // filler factor Hf; e.g. Tb = 142e3 N, phi = 1.0, Hf = 1 gives about 160.5e3 N.
                result = 1.13 * boltData.Tb;
                result *= this.phiSlipResistance;
                result *= GenericCalculatorAISC.PreloadedSlipResistanceBoltFillersReductionFactorHf(boltData.AllConnectedPlatesConnector[boltData.Connector.UniqueId], boltData.FillerPlatesIDs);
            }
            else
            {
                result = 1.13 * boltData.Tb;
                result /= omegaSlipResistance;
                result *= GenericCalculatorAISC.PreloadedSlipResistanceBoltFillersReductionFactorHf(boltData.AllConnectedPlatesConnector[boltData.Connector.UniqueId], boltData.FillerPlatesIDs);
            }
            return result;
        }

        public double FactorPreloadBoltFrictionSide(BoltData boltData , double frictionCoeff)
        {
            return 1;
        }

        public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData , double frictionCoeff)
        {
            return 1;
        }

        public double BoltTensionResistance(BoltData boltData, IOpenAnchorGrid anchorGrid, IConnector connector)
        {
            // Anchors take their own path, which reads anchor factors from the settings instead of
            // the cached bolt factors.
            if (boltData.IsAnchor)
            {
                // The grid's anchor type decides the formula, so a null grid throws before any
                // calculation.
                if (anchorGrid == null)
                    throw new InvalidParameterException();

                var anchorTensileStrength = GenericCalculatorAISC.GetStraightAnchorTensileStrength(connector.Properties.fy, connector.Properties.fu);

                if (subcode.IsLRFD())
                {
                    double phiValue = steelSettings.Calculation.Analysis.CodeFactors.LRFD.StrengthReductionFactorForAnchorsInTension;
                    // Straight, washer-plate or hook, and headed-stud anchors share the
                    // straight-anchor formula in tension; reinforcement anchors use fy alone, and
                    // any other type throws.
                    if (SyneLin.ConnectionCalculator.Helpers.AnchorCalculatorHelper.IsStraightAnchor(anchorGrid.AnchorTypeData)
                        || SyneLin.ConnectionCalculator.Helpers.AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(anchorGrid.AnchorTypeData)
                        || SyneLin.ConnectionCalculator.Helpers.AnchorCalculatorHelper.IsHeadedStudAnchor(anchorGrid.AnchorTypeData))
                    {
                        return GenericCalculatorAISC.GetStraightAnchorTensionResistance(phiValue, connector.Properties.ConnectorTensileArea, anchorTensileStrength);
                    }
                    if (SyneLin.ConnectionCalculator.Helpers.AnchorCalculatorHelper.IsReinforcementAnchor(anchorGrid.AnchorTypeData))
                    {
                        return GenericCalculatorAISC.GetReinforcementAnchorTensionResistance(phiValue, connector.Properties.ConnectorTensileArea, connector.Properties.fy);
                    }
                    throw new System.InvalidOperationException();
                }
                else if (subcode.IsASD())
                {
                    // ASD returns anchor tensile strength times tensile area directly.
                    return anchorTensileStrength * connector.Properties.ConnectorTensileArea;
                }
                else
                {
                    throw new InvalidParameterException();
                }
            }
            else
            {
                // Ordinary bolts use Fnt times gross area, then phi or 1/omega.
                var boltResistance = GenericCalculatorAISC.BoltTensionResistance(boltData.Fnt, boltData.GrossArea);
                if (this.IsLRFD())
                {
                    boltResistance *= this.phiTensileShear;
                }
                else
                {
                    boltResistance /= this.omegaTensileShear;
                }
                return boltResistance;
            }
        }

        public void GetFrictionFactors(out double alpha, out double gamma)
        {
            // Dividing a value by gamma multiplies it by phi under LRFD and divides it by omega
            // under ASD; alpha is 1 for LRFD and 1.5 for ASD.
            if (this.IsLRFD())
            {
                alpha = 1;
                gamma = 1 / this.phiSlipResistance;
            }
            else
            {
                alpha = 1.5;
                gamma = this.omegaSlipResistance;
            }
        }

        public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue)
        {
            if (useCalcValue)
            {
                var mat1 = mat as IMatSteelASTM;
                if (mat1 != null)
                {
                    // Average of fy and fu over fy, capped at 1.2; e.g. fy 345e6 and fu 450e6 give
                    // about 1.152, while fy 250e6 and fu 400e6 give 1.3, which is capped to 1.2.
                    // Non-ASTM materials or useCalcValue false return defValue.
                    var result = (mat1.fy + mat1.fu) / (2 * mat1.fy);

                    if (result > 1.2)
                        result = 1.2;

                    return result;
                }
            }

            return defValue;
        }

        public double HorizontalTyingCoeffMu()
        {
            return 1;
        }

        public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
        {
            // The default of 1.5 is refined by substring matches on the material name, tested in
            // order so the first match wins; an unmatched name keeps 1.5.
            double result = 1.5;

            string name = mat.Name;
            if (name.Contains("A36"))
                result = 1.5;
            else if (name.Contains("1043") && name.Contains("36"))
                result = 1.3;
            else if (name.Contains("572") && name.Contains("50"))
                result = 1.1;
            else if (name.Contains("572") && name.Contains("55"))
                result = 1.1;
            else if (name.Contains("588") || name.Contains("992"))
                result = 1.1;
            else if (name.Contains("1043") && name.Contains("50"))
                result = 1.2;
            else if (name.Contains("529") && name.Contains("50"))
                result = 1.2;
            else if (name.Contains("529") && name.Contains("55"))
                result = 1.1;

            // For ASTM materials an Ry of at least 1 replaces the name-based value.
            var matAmerican = mat as IMatSteelASTM;
            if (matAmerican != null)
            {
                if (matAmerican.Ry >= 1)
                    result = matAmerican.Ry;
            }

            // The value counts only when appOver is set, and ASD then divides by 1.5; e.g. "A572
            // Gr 50" with no Ry of at least 1 gives 1.1 under LRFD and about 0.733 under ASD, and
            // without appOver 1 or about 0.667.
            double coeff = 1;
            if (appOver)
                coeff *= result;

            if (!this.IsLRFD())
                coeff /= 1.5;

            return coeff;
        }

        public double HssFyReduction(IMatSteel mat, double thick)
        {
            double fy = mat.GetFy(thick);

            // Thresholds are in Pa and inclusive; e.g. fy 400e6 gives 0.9, and exactly 3.6e8 still
            // gives 1.0.
            if (fy <= 3.6e8) // MPa - 52 kpsi
                return 1.0;
            else if (fy <= 4.6e8)
                return 0.9;
            else if (fy <= 5.5e8)
                return 0.86;
            else
                return 0.8;
        }

        public double WsMax(IWeld weld, double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu)
        {
            // With the fusion-face option, k is 1 for PJP welds and 1/0.707 otherwise, scaled by
            // steelFu/weldFu; e.g. a fillet with 400e6 and 480e6 gives about 1.18.
            if (steelSettings.Calculation.Analysis.AnalysisGeneral.BaseMetalCapacityAtFusionFace)
            {
                double k = weld.WeldType.IsPJP() ? 1.0 : 1.0 / 0.707;
                k *= steelFu / weldFu;
                return k;
            }
            // Without that option the value is a fixed 1.6, the only value the AUS bridge returns.
            return 1.6;
        }

        public double WeldSigmaLimit(IWeldData weldData)
        {
            if (this.IsLRFD())
            {
                // Stress limit 0.6 Fuw times phi or divided by omega; e.g. Fuw 480e6 with phi 0.75
                // gives 216e6.
                return 0.60 * weldData.Fuw * this.phiFilletWelds;
            }
            else
            {
                return 0.60 * weldData.Fuw / this.omegaFilletWelds;
            }
        }

        public double HardeningCoefficient(double defValue)
        {
            return 0.75;
        }

        public double WeldClwFactor()
        {
            return 1;
        }

        public IMaterial GetCriticalMaterial(IWeld wld)
        {
            return wld.Material;
        }

        public double MrdAnchor(double d, IConnector connector)
        {
            // Plastic moment from the plastic section modulus for diameter d, times fy, times the
            // yield factor (LRFD resistance factor or 1 over the ASD safety factor).
            var WMox = GenericCalculatorCommon.GetConnectorPlasticSectionModulus(d);
            return GetMaterialSafetyFactorForYieldStrength() * connector.Properties.fy * WMox;
        }

        public int Wtype(IWeld weld)
        {
            // Weld type 2 when the directional strength increase applies, otherwise 3.
            return UseDirectionalStrengthIncreaseForWeld(weld.ToOpenWeld()) ? 2 : 3;
        }

        /// <summary>
        /// Will return falue true if direction strength imcrease is applicable for model, return false when D8.8.2 applies
        /// </summary>
        /// <param name="weld">The weld</param>
        /// <returns>Boolean</returns>
        public static bool UseDirectionalStrengthIncreaseForWeld(IOpenWeld weld)
        {
            // False for any PJP weld and for a one-sided fillet whose connecting edge is
            // susceptible to local buckling; true for all other welds.
            return !(weld.WeldType.IsOneSideFillet() 
                && weld.IsConnectingEdgeSusceptibleToLocalBuckling())
                && !weld.WeldType.IsPJP();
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
            // Fixed at 3; the AUS bridge returns 2.
            return 3;
        }

        public double SizeFactorCoeff(double sizeFactor)
        {
            return 1;
        }

        protected bool IsLRFD()
        {
            return this.subcode.IsLRFD();
        }

        public double GetDesignYieldStrength(IMatSteel material, double plateThickness)
        {
            // A null material throws; otherwise Fy at the given thickness is multiplied by the
            // subcode's yield factor.
            if(material == null)
            {
                throw new InvalidParameterException();
            }
            return material.GetFy(plateThickness) * GetMaterialSafetyFactorForYieldStrength(material, plateThickness);
        }

        public double GetMaterialSafetyFactorForYieldStrength(IMatSteel material, double plateThickness)
        {
            // Material and thickness are not consulted; the factor depends only on the subcode.
            return GetMaterialSafetyFactorForYieldStrength();
        }

        private double GetMaterialSafetyFactorForYieldStrength()
        {
            // ASD returns the reciprocal of its safety factor so callers can always multiply; e.g.
            // 1.67 gives about 0.599.
            if (!IsLRFD())
            {
                // ASD
                return 1 / steelSettings.Calculation.Analysis.CodeFactors.ASD.MaterialSafetyFactor;
            }
            else
            {
                // LRFD
                return steelSettings.Calculation.Analysis.CodeFactors.LRFD.MaterialResistanceFactor;
            }
        }

        public void UpdateFrictionData(IPBush20 pbush, IMeshSetup meshSetup)
        {
        }

        public double AnchorShearResistance(BoltData boltData, IConnector connector, IOpenAnchorGrid anchorGrid)
        {
            // Tensile strength is computed first because the straight/hook and headed-stud shear
            // formulas take it as input.
            var anchorTensileStrength = GenericCalculatorAISC.GetStraightAnchorTensileStrength(connector.Properties.fy, connector.Properties.fu);
            if (subcode.IsLRFD())
            {
                var phiValue = steelSettings.Calculation.Analysis.CodeFactors.LRFD.StrengthReductionFactorForAnchorsInShear;
                // Unlike tension, headed studs get their own shear formula; reinforcement anchors
                // use fy, and other types throw.
                if (SyneLin.ConnectionCalculator.Helpers.AnchorCalculatorHelper.IsStraightAnchor(anchorGrid.AnchorTypeData) || SyneLin.ConnectionCalculator.Helpers.AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(anchorGrid.AnchorTypeData))
                {
                    return GenericCalculatorAISC.GetStraightAnchorShearResistance(phiValue, connector.Properties.ConnectorTensileArea, anchorTensileStrength);
                }
                if (SyneLin.ConnectionCalculator.Helpers.AnchorCalculatorHelper.IsHeadedStudAnchor(anchorGrid.AnchorTypeData))
                {
                    return GenericCalculatorAISC.GetHeadedStudAnchorShearResistance(phiValue, connector.Properties.ConnectorTensileArea, anchorTensileStrength);
                }
                if (SyneLin.ConnectionCalculator.Helpers.AnchorCalculatorHelper.IsReinforcementAnchor(anchorGrid.AnchorTypeData))
                {
                    return GenericCalculatorAISC.GetReinforcementAnchorShearResistance(phiValue, connector.Properties.ConnectorTensileArea, connector.Properties.fy);
                }
                throw new InvalidOperationException();
            }
            if (subcode.IsASD())
            {
                // ASD returns anchor tensile strength times tensile area directly, the same value
                // as in tension.
                return anchorTensileStrength * connector.Properties.ConnectorTensileArea;
            }
            throw new InvalidParameterException();
        }
    }
}
