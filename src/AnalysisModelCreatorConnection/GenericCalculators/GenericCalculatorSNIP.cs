/*
 * Computes bolt tension, bolt shear and weld resistances by taking strengths, bolt coefficients
 * and weld beta factors from UtilSNIP and combining them with areas and the caller's reduction
 * factors. The methods are independent and keep no state.
 */
using System;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes.Data;

namespace AnalysisModelCreatorConnection.GenericCalculators;

internal static class GenericCalculatorSNIP
{
    internal static double BoltTensionResistance(double connectorFu, double connectorTensileArea, double phiBoltTensionShear)
    {
        var designTensileStrength = UtilSNIP.GetDesignTensileStrength(connectorFu);
        double boltTensileResistance = designTensileStrength * connectorTensileArea * phiBoltTensionShear;

        return boltTensileResistance;
    }

    internal static double BoltShearResistance(double connectorFy, double connectorFu, string boltAssemblyName, int numOfBolts, double connectorGrossArea, double phiBoltTensionShear)
    {
        var designShearStrength = UtilSNIP.GetDesignShearStrength(connectorFy, connectorFu);
        const AccuracyClassSNIP preloadedBoltsAccuracyClass = AccuracyClassSNIP.B;
        // The match is case-sensitive: a name containing an uppercase "A" selects class C, and
        // every other name falls back to class B before the bolt-count coefficient is looked up.
        AccuracyClassSNIP accuracyClassSNIP = boltAssemblyName.Contains("A") ? AccuracyClassSNIP.C : preloadedBoltsAccuracyClass;
        double gammaB = UtilSNIP.GetGamaB_Shear(accuracyClassSNIP, numOfBolts);
        double boltShearResistance = designShearStrength * connectorGrossArea * gammaB * phiBoltTensionShear;
        return boltShearResistance;
    }

    internal static double GetBoltTighteningCoeff(double boreHole, double diameter, PreloadedBoltsLoadTypeSNIP preloadedBoltsLoadType, double slipResCoeff)
    {
        // Only the gap between hole and bolt diameter is passed on, not the two sizes themselves.
        return UtilSNIP.GetBoltTighteningCoeff(boreHole - diameter, preloadedBoltsLoadType, slipResCoeff);
    }

    internal static double WeldLimitResistance(double fuw, double minFu, double weldSize, double weldLength, WeldingTypeSNIP weldingTypeSNIP, WeldPositionSNIP weldPositionSNIP, double gammaC)
    {
        var gammaM = fuw <= 490e6 ? 1.25 : 1.35; // Gost_27772_15 2.4
        var weldMetalStrength = UtilSNIP.GetWeldMetalStrength(fuw, gammaM);
        var steelMetalStrength = UtilSNIP.GetBaseMetalStrength(minFu);

        // Equal to weldSize·√2; this one value selects both beta factors.
        double weldAreaInShearPerMeter = weldSize * 2 / Math.Sqrt(2); // PAFEC_Weld_B4
        var betaF = UtilSNIP.GetBetaFcoeff(weldingTypeSNIP, weldPositionSNIP, weldAreaInShearPerMeter);
        var betaZ = UtilSNIP.GetBetaZcoeff(weldingTypeSNIP, weldPositionSNIP, weldAreaInShearPerMeter);

        // The ratio removes a 0.01 deduction from the length, e.g. 0.1 gives 0.9. Lengths below
        // 0.01 give a negative ratio, and zero gives negative infinity; both are reset to 1.
        double lw = (weldLength - 0.01) / weldLength; // PAFEC_Weld_B5
        if (lw < 0)
            lw = 1;

        var metalMetalResistance = betaF * lw * weldMetalStrength * gammaC;
        var metalSteelResistance = betaZ * lw * steelMetalStrength * gammaC;

        // The smaller of the weld-metal and base-metal checks governs and is then scaled by √2.
        var weldResult = Math.Min(metalMetalResistance, metalSteelResistance) * Math.Sqrt(2);

        return weldResult;
    }
}
