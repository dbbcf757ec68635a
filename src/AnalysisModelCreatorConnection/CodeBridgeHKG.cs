/*
 * Supplies HKG values to the connection analysis through ICodeBridge. Bolt preload, bolt shear,
 * bolt tension and weld strength are delegated to GenericCalculatorHK and UtilHK, while many other
 * factors return fixed values. Design yield strength and its pseudo safety factor both rest on the
 * smaller of fy/GammaM1 and fu/GammaM2, with the factors read from the stored SteelHKG on every
 * call. Unlike CodeBridgeEN, anchor shear has no anchor-type branching or partial factor, and
 * UpdateFrictionData writes the slip load into the spring.
 */
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;
using AnalysisModelCreatorConnection.GenericCalculators;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using MathNet.Numerics;
using System;
using ConnectorProperties = SyneLin.Connections.Model.ConnectorProperties;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using AnalysisModel;
using PrideZa.AppErrorHandler;

namespace AnalysisModelCreatorConnection;

public class CodeBridgeHKG : ICodeBridge
{
    /// <summary>
    /// Kept so that GammaM1 and GammaM2 are read at call time.
    /// </summary>
    private readonly SteelHKG steelSettings;

    public CodeBridgeHKG(SteelHKG steelSettings)
    {
        ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));

        this.steelSettings = steelSettings;
    }

    public double BoltPreloadForce(BoltData boltData, double frictionCoeff)
    {
        // Preload depends only on the connector grade name and tensile area.
        return GenericCalculatorHK.GetPreloadedForce(boltData.Connector.Properties.GradeName, boltData.Connector.Properties.ConnectorTensileArea);
    }

    public double BoltShearResistance(bool shearPlaneThread, BoltData boltData)
    {
        // The plates connected to this bolt are looked up by the connector UniqueId and passed
        // with the filler plate IDs.
        return GenericCalculatorHK.BoltShearResistance(shearPlaneThread, boltData.Connector, boltData.AllConnectedPlatesConnector[boltData.Connector.UniqueId], boltData.FillerPlatesIDs);
    }

    public double BoltTensionResistance(BoltData boltData, IOpenAnchorGrid anchorGrid, IConnector connector)
    {
        // The "Pt" property is read before the branch but only feeds the non-preloaded resistance.
        double pt = UtilHK.GetSpecificBoltMaterialProperty(boltData.Connector.Properties, "Pt");
        if (boltData.IsPreloadedBolt)
        {
            return GenericCalculatorHK.PreloadedBoltTensionResistance(boltData.Connector);
        }
        else
        {
            return GenericCalculatorHK.BoltTensionResistance(boltData.TensionArea, pt);
        }
    }

    public double HorizontalTyingCoeffMu()
    {
        return 1;
    }

    public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
    {
        return 1;
    }

    /// <summary>
    /// Same yield-strength bands as CodeBridgeEN. For example, 500e6 gives 0.86.
    /// </summary>
    public double HssFyReduction(IMatSteel mat, double thick)
    {
        double fy = mat.GetFy(thick);
        if (fy <= 355e6)
        {
            return 1;
        }

        if (fy <= 460e6)
        {
            return 0.9;
        }

        if (fy <= 550e6)
        {
            return 0.86;
        }

        return 0.80;        // fy > 550e6
    }

    public double ConcreteFc(IMatConcrete matConcrete)
    {
        return matConcrete?.Fc ?? 0;
    }

    public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
    {
        return 1;
    }

    public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
    {
        return 1;
    }

    public IMaterial GetCriticalMaterial(IWeld wld)
    {
        return wld.Material;
    }

    public void GetFrictionFactors(out double alpha, out double gamma)
    {
        // Both friction factors are neutral.
        alpha = 1;
        gamma = 1;
    }

    public double GetInteractionCoeff()
    {
        return 1;
    }

    public double HardeningCoefficient(double defValue)
    {
        return defValue;
    }

    public double MrdAnchor(double d, IConnector connector)
    {
        double plasticModulus = GenericCalculatorCommon.GetConnectorPlasticSectionModulus(d);
        // Passing double.MaxValue as the ultimate strength makes the comparison take the 1/GammaM1
        // branch for any finite fy below that bound, so the result is fy·Wpl/GammaM1.
        return CalculatePseudoMaterialSafetyFactorForYieldStrength(connector.Properties.fy, double.MaxValue) * connector.Properties.fy * plasticModulus;
    }

    public int Mtype()
    {
        return 2;
    }

    public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue)
    {
        return defValue;
    }

    public double WeldClwFactor()
    {
        return 1;
    }

    public double WeldSigmaLimit(IWeldData weldData)
    {
        // Only the first element of the returned tuple is used as the limit.
        return GenericCalculatorHK.GetWeldDesignStrength(weldData.Weld).Item1;
    }

    public double WsMax(IWeld weld, double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu)
    {
        return 1;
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

    public double AnchorShearResistance(BoltData boltData, IConnector connector, IOpenAnchorGrid anchorGrid)
    {
        // Tensile area times fu, with no partial factor. For example, 245e-6 × 400e6 = 98000.
        return connector.Properties.ConnectorTensileArea * connector.Properties.fu;
    }

    public double SizeFactorCoeff(double sizeFactor)
    {
        return 1;
    }

    /// <summary>
    /// Takes the smaller of fy/GammaM1 and fu/GammaM2. For example, fy 355e6, fu 470e6, GammaM1 1.0
    /// and GammaM2 1.25 give min(355e6, 376e6) = 355e6.
    /// </summary>
    public double GetDesignYieldStrength(IMatSteel material, double plateThickness)
    {
        if (material == null)
        {
            throw new InvalidParameterException();
        }

        double fy = material.GetFy(plateThickness);
        double fu = material.GetFu(plateThickness);
        return Math.Min(
            fy / steelSettings.Calculation.Analysis.CodeFactors.GammaM1,
            fu / steelSettings.Calculation.Analysis.CodeFactors.GammaM2);
    }

    public double GetMaterialSafetyFactorForYieldStrength(
        IMatSteel material,
        double plateThickness)
    {
        if (material == null)
        {
            throw new InvalidParameterException();
        }

        double fy = material.GetFy(plateThickness);
        double fu = material.GetFu(plateThickness);
        return CalculatePseudoMaterialSafetyFactorForYieldStrength(fy, fu);
    }

    /// <summary>
    /// Returns the multiplier that turns fy into the governing design value. When the fu side
    /// governs, fy times the result equals fu/GammaM2. For example, fy 460e6, fu 540e6, GammaM1 1.0
    /// and GammaM2 1.25 give 432e6/460e6 ≈ 0.939.
    /// </summary>
    private double CalculatePseudoMaterialSafetyFactorForYieldStrength(double yieldStrength, double ultimateStrength)
    {
        if (yieldStrength / steelSettings.Calculation.Analysis.CodeFactors.GammaM1 <=
            ultimateStrength / steelSettings.Calculation.Analysis.CodeFactors.GammaM2)
        {
            return 1 / steelSettings.Calculation.Analysis.CodeFactors.GammaM1;
        }

        return ultimateStrength / steelSettings.Calculation.Analysis.CodeFactors.GammaM2 / yieldStrength;
    }

    public void UpdateFrictionData(IPBush20 pbush, IMeshSetup meshSetup)
    {
        // Slip load is the preload times the friction coefficient.
        pbush.FLS = pbush.Fpre * pbush.Mu;
    }
}
