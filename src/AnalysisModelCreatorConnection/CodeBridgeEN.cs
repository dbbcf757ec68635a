/*
 * Supplies EN-specific values to the connection analysis through ICodeBridge: bolt and anchor
 * design resistances, weld correlation and stress limits, friction and preload factors, and
 * material reduction factors. The constructor reads the partial factors from SteelEN once. In
 * horizontal-tying mode gammaM2 is replaced by gammaMu, so every result divided by gammaM2 uses
 * gammaMu instead. Anchor resistances branch on the anchor type of the grid. Each branch builds a
 * characteristic value through GenericCalculatorEN and passes it, with a safety factor, to
 * AnchorDesignResistance. Any anchor type not matched throws InvalidOperationException. Several
 * members return fixed values or pass their input through unchanged.
 */
using AnalysisModelCreatorConnection.GenericCalculators;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionCalculator.Helpers;
using SyneLin.Connections.Model;
using MathNet.Numerics;
using System;
using ConnectorProperties = SyneLin.Connections.Model.ConnectorProperties;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using AnalysisModel;

namespace AnalysisModelCreatorConnection;

public class CodeBridgeEN : ICodeBridge
{
    /// <summary>
    /// Kept after construction because DecreasingNRdsOfAnchorsCutThread and GammaM0 are read from
    /// it on each call rather than cached.
    /// </summary>
    private readonly SteelEN steelSettings;

    /// <summary>
    /// Divisor for bolt shear and tension, the weld stress limit, the anchor bending resistance,
    /// and washer-plate, hook and reinforcement anchors.
    /// </summary>
    private readonly double gammaM2;
    /// <summary>
    /// Used for the bolt preload force and as the friction gamma.
    /// </summary>
    private readonly double gammaM3;
    /// <summary>
    /// Only read to override gammaM2 and to answer HorizontalTyingCoeffMu.
    /// </summary>
    private readonly double gammaMu;

    public CodeBridgeEN(SteelEN steelSettings, bool isHorizontalTying)
    {
        // Rejects null before any settings path is dereferenced.
        ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));

        this.steelSettings = steelSettings;
        gammaM2 = steelSettings.Calculation.Analysis.CodeFactors.GammaM2;
        gammaM3 = steelSettings.Calculation.Analysis.CodeFactors.GammaM3;
        gammaMu = steelSettings.Calculation.Analysis.CodeFactors.GammaMu;

        // The override runs after gammaMu is read, so gammaM2 takes the stored settings value
        // rather than the default of zero.
        if (isHorizontalTying)
        {
            gammaM2 = gammaMu;
        }
    }

    /// <summary>
    /// A missing concrete material yields 0 rather than an exception.
    /// </summary>
    public double ConcreteFc(IMatConcrete matConcrete)
    {
        return matConcrete?.Fc ?? 0;
    }

    /// <summary>
    /// Whether the thread lies in the shear plane comes from the caller, unlike the washer-plate
    /// anchor branch, which uses boltData.CrossThread.
    /// </summary>
    public double BoltShearResistance(bool shearPlaneThread, BoltData boltData)
    {
        return GenericCalculatorEN.BoltShearResistance(
            boltData.TensionArea,
            boltData.GrossArea,
            boltData.Fub,
            gammaM2,
            shearPlaneThread,
            boltData.GradeName,
            boltData.Betap);
    }

    /// <summary>
    /// The first anchor-type check that matches decides the branch, so the order of the checks
    /// matters if a type satisfies more than one.
    /// </summary>
    public double AnchorShearResistance(BoltData boltData, IConnector connector, IOpenAnchorGrid anchorGrid)
    {
        if (AnchorCalculatorHelper.IsStraightAnchor(anchorGrid.AnchorTypeData))
        {
            return GetDesignShearResistanceForStraightAnchor(boltData, connector);
        }

        // A general anchor without custom properties, or whose custom shear value is not valid, is
        // treated as a straight anchor.
        if (AnchorCalculatorHelper.IsGeneralAnchor(anchorGrid.AnchorTypeData))
        {
            if (GeneralAnchor.AreCustomPropertiesSpecified(connector.Properties.CustomProperties))
            {
                var generalAnchor = new GeneralAnchor(connector.Properties.CustomProperties);
                if (generalAnchor.IsValidShear())
                {
                    double shearResistanceChar = generalAnchor.GetShearResistance();
                    // The safety factor is derived from Fyb and Fub, so it does not follow the
                    // horizontal-tying override.
                    double safetyFactor = GetPartialSafetyFactorForAnchorShearResistance(boltData);
                    return GenericCalculatorEN.AnchorDesignResistance(shearResistanceChar, safetyFactor);
                }

                return GetDesignShearResistanceForStraightAnchor(boltData, connector);
            }

            return GetDesignShearResistanceForStraightAnchor(boltData, connector);
        }

        // The result is the smaller of the ordinary bolt shear resistance and the reduced anchor
        // shear resistance. For example, 90 and 80 give 80.
        if (AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(anchorGrid.AnchorTypeData))
        {
            double boltShearResistance = GenericCalculatorEN.BoltShearResistance(
                boltData.TensionArea,
                boltData.GrossArea,
                boltData.Fub,
                gammaM2,
                boltData.CrossThread,
                boltData.GradeName,
                boltData.Betap);
            double reductionFactor = GenericCalculatorEN.GetAnchorWasherPlateOrHookReductionFactorAlphaB(boltData.Fyb);
            double anchorShearResistance = GenericCalculatorEN.AnchorWasherPlateOrHookShearResistance(reductionFactor, boltData.Fub, boltData.TensionArea, gammaM2);
            return Math.Min(boltShearResistance, anchorShearResistance);
        }

        if (AnchorCalculatorHelper.IsHeadedStudAnchor(anchorGrid.AnchorTypeData))
        {
            double coefficient = GenericCalculatorEN.GetAnchorCoefficientK6(boltData.Fub);
            // The reduction factor is always requested with false here.
            double reductionFactor = GenericCalculatorEN.GetReductionFactorForHeadedStudShearResistance(false);
            double shearResistanceChar = GenericCalculatorEN.AnchorHeadedStudShearResistanceCharacteristic(
                coefficient,
                boltData.GrossArea,
                boltData.Fub,
                reductionFactor);
            double safetyFactor = GetPartialSafetyFactorForAnchorShearResistance(boltData);
            return GenericCalculatorEN.AnchorDesignResistance(shearResistanceChar, safetyFactor);
        }

        if (AnchorCalculatorHelper.IsReinforcementAnchor(anchorGrid.AnchorTypeData))
        {
            double shearResistanceChar = GenericCalculatorEN.AnchorReinforcementShearResistanceCharacteristic(boltData.Fub, boltData.GrossArea);
            // Uses gammaM2 rather than the Fyb/Fub-based factor, so this branch does follow the
            // horizontal-tying override.
            return GenericCalculatorEN.AnchorDesignResistance(shearResistanceChar, gammaM2);
        }

        throw new InvalidOperationException();
    }

    private static double GetPartialSafetyFactorForAnchorShearResistance(
        BoltData boltData)
    {
        return GenericCalculatorEN.PartialSafetyFactorForAnchorShearResistance(
            boltData.Fyb,
            boltData.Fub);
    }

    /// <summary>
    /// Chain: k6 from Fub, then the shear area chosen from the tension or gross area by
    /// CrossThread, then VRk,s0, then k7 from the connector elongation, then the characteristic and
    /// design values.
    /// </summary>
    private static double GetDesignShearResistanceForStraightAnchor(BoltData boltData, IConnector connector)
    {
        double coefficient = GenericCalculatorEN.GetAnchorCoefficientK6(boltData.Fub);
        double area = GenericCalculatorEN.GetShearArea(boltData.TensionArea, boltData.GrossArea, boltData.CrossThread);
        double vrks0 = GenericCalculatorEN.GetStraightAnchorVrks0(coefficient, boltData.Fub, area);
        double k7 = GenericCalculatorEN.GetStraightAnchorCoeffK7(connector.Properties.Elongation);
        double shearResistanceChar = GenericCalculatorEN.AnchorStraightShearResistanceCharacteristic(
            vrks0,
            k7);
        double safetyFactor = GetPartialSafetyFactorForAnchorShearResistance(boltData);
        return GenericCalculatorEN.AnchorDesignResistance(shearResistanceChar, safetyFactor);
    }

    /// <summary>
    /// A fixed coefficient, independent of the bolt.
    /// </summary>
    public double GetInteractionCoeff()
    {
        return 1.4;
    }

    /// <summary>
    /// Preload is Fub times the tension area divided by gammaM3. For example, Fub 800e6 and area
    /// 245e-6 give 196000, and with gammaM3 1.25 the result is 156800.
    /// </summary>
    public double BoltPreloadForce(BoltData boltData, double frictionCoeff)
    {
        double tensionArea = boltData.TensionArea;
        return boltData.Fub * tensionArea / gammaM3;
    }

    public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
    {
        return 1.0;
    }

    /// <summary>
    /// Returns the incoming factor unchanged.
    /// </summary>
    public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
    {
        return factorPreloadBolt;
    }

    /// <summary>
    /// Anchors need a grid to pick the anchor type, while ordinary bolts go straight to
    /// CalculatorGeneral using K2 and gammaM2.
    /// </summary>
    public double BoltTensionResistance(BoltData boltData, IOpenAnchorGrid anchorGrid, IConnector connector)
    {
        if (boltData.IsAnchor)
        {
            // A null grid is rejected only for anchors. Ordinary bolts may pass null.
            if (anchorGrid == null)
            {
                throw new InvalidParameterException();
            }

            if (AnchorCalculatorHelper.IsStraightAnchor(anchorGrid.AnchorTypeData))
            {
                return GetDesignTensionResistanceForStraightAnchor(boltData);
            }

            if (AnchorCalculatorHelper.IsGeneralAnchor(anchorGrid.AnchorTypeData))
            {
                // The connector is dereferenced only in this general-anchor branch.
                if (GeneralAnchor.AreCustomPropertiesSpecified(connector.Properties.CustomProperties))
                {
                    var generalAnchor = new GeneralAnchor(connector.Properties.CustomProperties);
                    if (generalAnchor.IsValidTension())
                    {
                        double tensionResistanceChar = generalAnchor.GetTensionResistance();
                        double safetyFactor = GetPartialSafetyFactorForAnchorTensionResistance(boltData);
                        return GenericCalculatorEN.AnchorDesignResistance(tensionResistanceChar, safetyFactor);
                    }

                    // Falls back to the straight-anchor tension resistance when the custom tension
                    // value is not valid.
                    return GetDesignTensionResistanceForStraightAnchor(boltData);
                }

                return GetDesignTensionResistanceForStraightAnchor(boltData);
            }

            if (AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(anchorGrid.AnchorTypeData))
            {
                // The thread-cut reduction comes from the current check settings.
                double decreasingNRdsOfAnchorsCutThread = this.steelSettings.Calculation.Checks.DecreasingNRdsOfAnchorsCutThread;
                double reductionFactor = GenericCalculatorEN.CoefficientK2ForCountersunkAnchors();
                double tensionResistanceChar = GenericCalculatorEN.AnchorWasherPlateOrHookTensionResistanceCharacteristic(
                    decreasingNRdsOfAnchorsCutThread,
                    boltData.Fub,
                    boltData.TensionArea,
                    reductionFactor);
                // Washer-plate and hook anchors divide by gammaM2, not by the Fyb/Fub-based
                // factor.
                return GenericCalculatorEN.AnchorDesignResistance(tensionResistanceChar, gammaM2);
            }

            if (AnchorCalculatorHelper.IsHeadedStudAnchor(anchorGrid.AnchorTypeData))
            {
                double safetyFactor = GetPartialSafetyFactorForAnchorTensionResistance(boltData);
                double tensionResistanceChar = GenericCalculatorEN.AnchorHeadedStudTensionResistanceCharacteristic(
                    boltData.Fub,
                    boltData.GrossArea);
                return GenericCalculatorEN.AnchorDesignResistance(tensionResistanceChar, safetyFactor);
            }

            if (AnchorCalculatorHelper.IsReinforcementAnchor(anchorGrid.AnchorTypeData))
            {
                double reinforcementResistanceChar = GenericCalculatorEN.AnchorReinforcementTensionResistanceCharacteristic(boltData.Fub, boltData.GrossArea);
                return GenericCalculatorEN.AnchorDesignResistance(reinforcementResistanceChar, gammaM2);
            }

            throw new InvalidOperationException();
        }
        else
        {
            return CalculatorGeneral.BoltTensionResistance(boltData.K2, boltData.Fub, boltData.TensionArea, gammaM2, double.NaN);
        }
    }

    private static double GetPartialSafetyFactorForAnchorTensionResistance(
        BoltData boltData)
    {
        return GenericCalculatorEN.PartialSafetyFactorForAnchorTensionResistance(
            boltData.Fyb,
            boltData.Fub);
    }

    /// <summary>
    /// Straight anchors apply the thread-cut reduction to Fub times the tension area, then divide
    /// by the Fyb/Fub-based safety factor.
    /// </summary>
    private double GetDesignTensionResistanceForStraightAnchor(BoltData boltData)
    {
        double decreasingNRdsOfAnchorsCutThread = this.steelSettings.Calculation.Checks.DecreasingNRdsOfAnchorsCutThread;
        double tensionResistanceChar = GenericCalculatorEN.AnchorStraightTensionResistanceCharacteristic(
            decreasingNRdsOfAnchorsCutThread,
            boltData.Fub,
            boltData.TensionArea);
        double safetyFactor = GetPartialSafetyFactorForAnchorTensionResistance(boltData);
        return GenericCalculatorEN.AnchorDesignResistance(tensionResistanceChar, safetyFactor);
    }

    /// <summary>
    /// Alpha is fixed at 0.8. Gamma follows gammaM3.
    /// </summary>
    public void GetFrictionFactors(out double alpha, out double gamma)
    {
        alpha = 0.8;
        gamma = gammaM3;
    }

    /// <summary>
    /// Because m2 times epl equals sigmaLim minus sigmaY, coeff is (0.9·weldFu/gammaM2 − sigmaLim +
    /// sigmaY)/sigmaY, capped at 1. For example, sigmaY 355e6, sigmaLim 400e6, weldFu 490e6 and
    /// gammaM2 1.25 give (352.8e6 − 45e6)/355e6 ≈ 0.867.
    /// </summary>
    public double WsMax(IWeld weld, double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu)
    {
        double Eet = sigmaY;
        double m2 = (sigmaLim - Eet) / epl;
        double coeff = (0.9 * weldFu / gammaM2 - m2 * epl) / Eet;

        if (coeff > 1)
        {
            coeff = 1;
        }

        return coeff;
    }

    /// <summary>
    /// Starts at 1 and is multiplied by GammaOVfy only when overstrength is requested and the
    /// material is IMatSteelECEN.
    /// </summary>
    public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
    {
        double result = 1;

        if (appOver && mat is IMatSteelECEN steel)
        {
            // If the overstrength factor is <1.0, e.g. 0.9, then for all capacity calculations 1.0 is taken.
            if (steel.GammaOVfy >= 1)
            {
                result *= steel.GammaOVfy;
            }
        }

        return result;
    }

    /// <summary>
    /// Steps the reduction down by yield-strength band, with each bound inclusive. For example,
    /// exactly 355e6 gives 1, and 420e6 gives 0.9.
    /// </summary>
    public double HssFyReduction(IMatSteel mat, double thick)
    {
        double fy = mat.GetFy(thick);

        if(fy <= 355e6)
        {
            return 1;
        }

        if(fy <= 460e6)
        {
            return 0.9;
        }

        if(fy <= 550e6)
        {
            return 0.86;
        }

        return 0.80;        // fy > 550e6
    }

    public double HorizontalTyingCoeffMu()
    {
        return this.gammaMu;
    }

    /// <summary>
    /// The default value is returned unchanged, whatever the material.
    /// </summary>
    public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue)
    {
        return defValue;
    }

    /// <summary>
    /// An explicit BetaW on an IWeldingMaterialECEN takes precedence. Otherwise the factor is
    /// chosen from bands of the weld material fu. For example, 420e6 gives 0.85, and anything above
    /// 510e6 gives 1.0.
    /// </summary>
    public static double GetWeldCorrelationCoeff(IOpenWeld weld)
    {
        var weldingMaterial = weld.Material.WeldingMaterial as IWeldingMaterialECEN;
        if (weldingMaterial != null)
        {
            // Rejected because WeldSigmaLimit divides by this value. The message names the welding
            // material.
            if (weldingMaterial.BetaW == 0)
            {
                throw new PrideZa.AppErrorHandler.IdeaInformationException(string.Format(SyneLin.Connections.Properties.Resources.BetawZero, weldingMaterial.Name));
            }

            return weldingMaterial.BetaW;
        }

        double weldFu = AnalysisModelCreatorOperations.GetWeldMaterialFu(weld);
        if (weldFu <= 360e6)
        {
            return 0.8;
        }

        if (weldFu <= 430e6)
        {
            return 0.85;
        }

        if (weldFu <= 490e6)
        {
            return 0.9;
        }

        if (weldFu <= 510e6)
        {
            return 0.9;
        }

        return 1.0;   // weldFu > 510e6
    }

    /// <summary>
    /// The limit is Fuw/(betaW·gammaM2). For example, 470e6/(0.85·1.25) ≈ 442.4e6.
    /// </summary>
    public double WeldSigmaLimit(IWeldData weldData)
    {
        double betaW = GetWeldCorrelationCoeff(weldData.Weld);

        return weldData.Fuw / betaW * (1.0 / gammaM2);
    }

    public double HardeningCoefficient(double defValue)
    {
        return defValue;
    }

    public IMaterial GetCriticalMaterial(IWeld wld)
    {
        return wld.Material;
    }

    /// <summary>
    /// Plastic bending resistance of the anchor shank: connector fy times the plastic modulus for
    /// diameter d, divided by gammaM2.
    /// </summary>
    public double MrdAnchor(double d, IConnector connector)
    {
        double plasticModulus = GenericCalculatorCommon.GetConnectorPlasticSectionModulus(d);
        return connector.Properties.fy * plasticModulus / gammaM2;
    }

    public int Wtype(IWeld weld)
    {
        return 1;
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
        return 1;
    }

    public double WeldClwFactor()
    {
        return 1.6;
    }

    /// <summary>
    /// Only a size factor strictly above 1 switches to 0.63. Exactly 1 keeps 1.
    /// </summary>
    public double SizeFactorCoeff(double sizeFactor)
    {
        return sizeFactor > 1 ? 0.63 : 1;
    }

    /// <summary>
    /// Multiplies fy for the given thickness by the factor below, which here is 1/GammaM0.
    /// </summary>
    public double GetDesignYieldStrength(IMatSteel material, double plateThickness)
    {
        if (material == null)
        {
            throw new InvalidParameterException();
        }

        double materialSafetyFactor = GetMaterialSafetyFactorForYieldStrength(material, plateThickness);
        return material.GetFy(plateThickness) * materialSafetyFactor;
    }

    public double GetMaterialSafetyFactorForYieldStrength(
        IMatSteel material,
        double plateThickness)
    {
        // GammaM0 is read from the settings on each call. For example, GammaM0 1.0 gives a factor
        // of 1.0.
        return 1 / steelSettings.Calculation.Analysis.CodeFactors.GammaM0;
    }

    /// <summary>
    /// Leaves the spring and mesh setup unchanged, unlike CodeBridgeHKG, which sets FLS.
    /// </summary>
    public void UpdateFrictionData(IPBush20 pbush, IMeshSetup meshSetup)
    {
    }
}
