/*
 * Static design formulas for bolts and anchors: bolt tension, preloaded tension and shear
 * resistance, bolt preload force, and anchor characteristic values, partial safety factors and
 * concrete coefficients. Bolt shear starts from a base value and multiplies in up to two optional
 * reductions, for long grip and for filler-plate packing; a private helper computes each and
 * returns false when it does not apply. The anchor methods are independent one-line formulas that
 * a caller can combine, e.g. a characteristic value divided by a partial factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;

namespace AnalysisModelCreatorConnection.GenericCalculators;

public static class GenericCalculatorIS
{
    /// <summary>
    /// Takes the smaller of 0.9·fu·As and fy·Ag·(gammaMb/gammaM0), then divides by gammaMb, so the
    /// gross-area branch reduces to fy·Ag/gammaM0. Example: fu 800e6 and As 245e-6 give 176400; fy
    /// 640e6, Ag 314e-6, gammaMb 1.25 and gammaM0 1.1 give about 228364; the result is 176400/1.25
    /// = 141120.
    /// </summary>
    internal static double BoltTensionResistance(IConnector connector, double gammaMb, double gammaM0)
    {
        double boltTensileResistance1 = 0.9 * connector.Properties.fu *
                                        connector.Properties.ConnectorTensileArea;
        double boltTensileResistance2 = connector.Properties.fy *
                                        connector.Properties.ConnectorGrossArea *
                                        (gammaMb / gammaM0);

        double boltTensileResistance = Math.Min(boltTensileResistance1, boltTensileResistance2);

        return boltTensileResistance / gammaMb;
    }

    /// <summary>
    /// Same minimum as BoltTensionResistance, with gammaMf in place of gammaMb.
    /// </summary>
    internal static double PreloadedBoltTensionResistance(IConnector connector, double gammaMf, double gammaM0)
    {
        double boltTensileResistance1 = 0.9 * connector.Properties.fu *
                                        connector.Properties.ConnectorTensileArea;
        double boltTensileResistance2 = connector.Properties.fy *
                                        connector.Properties.ConnectorGrossArea *
                                        (gammaMf / gammaM0);

        double boltTensileResistance = Math.Min(boltTensileResistance1, boltTensileResistance2);

        return boltTensileResistance / gammaMf;
    }

    internal static double BoltShearResistance(bool shearPlaneThread, double connectorFu, IConnector connector,
        double gammaMb, double connectorGripLength, IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs)
    {
        double connectorShearArea = shearPlaneThread
            ? connector.Properties.ConnectorTensileArea
            : connector.Properties.ConnectorGrossArea;

        double shearResistance = connectorFu * connectorShearArea / Math.Sqrt(3) / gammaMb;

        // The two reductions multiply together when both apply; each helper leaves its factor NaN
        // when it returns false, so a factor is only valid inside its if.
        if (ImplementGripLengthReduction(connectorGripLength, connector.Properties.Diameter, out double betaLg)) shearResistance *= betaLg;

        if (ImplementPlatePackagingReduction(allConnectedPlates, fillerPlatesIDs, connectorGripLength, out double betaPk)) shearResistance *= betaPk;

        return shearResistance;
    }

    private static bool ImplementGripLengthReduction(double connectorGripLength, double connectorDiameter, out double betaLg)
    {
        betaLg = Double.NaN;
        // A NaN grip skips the reduction, and exactly 5·d is unreduced, where the formula would
        // give 8/8 = 1 anyway. Example: a grip of 6·d gives 8/9 ≈ 0.889.
        if (!Double.IsNaN(connectorGripLength) && connectorGripLength > 5.0 * connectorDiameter)
        {
            betaLg = 8.0 / (3.0 + connectorGripLength / connectorDiameter);
            return true;
        }

        return false;
    }

    private static bool ImplementPlatePackagingReduction(IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs,
        double connectorGripLength, out double betaPk)
    {
        betaPk = Double.NaN;
        // The comparison is strict, so a pack of exactly 6e-3 is unreduced, and no matching filler
        // plates also means no reduction.
        if (GetPackingPlateThickness(allConnectedPlates, fillerPlatesIDs, out double fillerPlatesPackTh)
            && fillerPlatesPackTh > 6.0e-3)
        {
            // The factor uses the packing thickness converted to millimetres. Example: 8 mm
            // gives 0.9.
            betaPk = 1.0 - 0.0125 * (fillerPlatesPackTh * 1000.0);
            return true;
        }
        return false;
    }

    private static bool GetPackingPlateThickness(IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs, out double fillerPlatesPackTh)
    {
        fillerPlatesPackTh = Double.NaN;
        // Filters by UniqueId membership, so a repeated ID in fillerPlatesIDs does not count a
        // plate twice, but a plate listed twice in allConnectedPlates is summed twice.
        IList<IPlate> fillerPlates = allConnectedPlates.ToList().FindAll(p => fillerPlatesIDs.Contains(p.UniqueId));
        if (fillerPlates != null && fillerPlates.Count > 0)
        {
            fillerPlatesPackTh = fillerPlates.Sum(p => p.Thickness);
            return true;
        }

        return false;
    }

    internal static double GetPreloadedForce(double connectorFu, double connectorTensileArea)
    {
        // Example: fu 800e6 and a tensile area of 245e-6 give 560e6 · 245e-6 = 137200.
        double preloadedForce = 0.7 * connectorFu;
        double preloadedForceTotal = connectorTensileArea * preloadedForce;

        return preloadedForceTotal;
    }

    public static double AnchorTensionResistanceCharacteristic(double ultimateStrength, double tensileArea)
    {
        return ultimateStrength * tensileArea;
    }

    public static double AnchorShearStrengthCharacteristic(double tensileArea, double ultimateStrength)
    {
        return 0.50 * tensileArea * ultimateStrength;
    }

    public static double AnchorShearResistanceCharacteristic(double productDependentFactor,
        double characteristicStrength)
    {
        return productDependentFactor * characteristicStrength;
    }

    public static double PartialSafetyFactorForAnchorTensionResistance(double yieldStrength, double ultimateStrength)
    {
        // 1.2 divided by fy/fu, floored at 1.4. Example: a ratio of 0.8 gives 1.5; 0.9 gives about
        // 1.333, so 1.4 is used.
        return Math.Max(1.4, 1.2 / (yieldStrength / ultimateStrength));
    }

    public static double PartialSafetyFactorForAnchorShearResistance(double yieldStrength, double ultimateStrength)
    {
        // Outside the fu and fy/fu limits the fixed 1.5 applies; inside them 1/(fy/fu) is floored
        // at 1.25, e.g. a ratio of 0.8 gives exactly 1.25.
        if (UseCalculatedSafetyFactorForAnchorShearResistance(yieldStrength, ultimateStrength))
        {
            return Math.Max(1.25, 1.0 / (yieldStrength / ultimateStrength));
        }

        return 1.5;
    }

    public static bool UseCalculatedSafetyFactorForAnchorShearResistance(double yieldStrength, double ultimateStrength)
    {
        return ultimateStrength <= 800e6 &&
               yieldStrength / ultimateStrength <= 0.8;
    }

    public static double AnchorDesignResistance(double characteristicResistance, double partialSafetyFactor)
    {
        return characteristicResistance / partialSafetyFactor;
    }

    public static double GetCoefficientForNrkc0(bool isCrackedConcrete)
    {
        if (isCrackedConcrete)
            return 7.2;

        return 10.1;
    }

    public static double GetCoefficientForVrkc0(bool isCrackedConcrete)
    {
        if (isCrackedConcrete)
            return 1.55;

        return 2.18;
    }

    public static bool ShouldBeFactorPsiMNConsideredAsOne(double caMin, double heff, double resultantCompressionForce, double ftAnc, double leverArm)
    {
        // True as soon as any one of the three conditions holds: short edge distance, low
        // compression-to-tension ratio, or long lever arm relative to heff.
        return caMin < 1.5 * heff || resultantCompressionForce / ftAnc < 0.8 || leverArm / heff >= 1.5;
    }

    public static double AnchorBendingResistanceCharacteristic(double elasticSectionModulus, double ultimateStrength)
    {
        return 1.2 * elasticSectionModulus * ultimateStrength;
    }
}
