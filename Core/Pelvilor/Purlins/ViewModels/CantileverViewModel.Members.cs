using Pelvilor.DataModel;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Members of the cantilever view model that the same-span screen's hand-over (OpenCantileverTab) sets:
    /// the screen's own inputs where it holds one, else the handed-over value as it came.
    /// </summary>
    public sealed partial class CantileverViewModel
    {
        public void UpdateViewState(ViewState viewState) => OwnerModule = viewState;

        /// <summary>The span's two deflection limits (span divisors).</summary>
        public void UpdateDeflectionLimits(double[] deflectionLimits)
        {
            SpanDeflectionLimit = deflectionLimits[0];
            SpanDeflectionLimit2 = deflectionLimits[1];
        }

        /// <summary>The load factors: the combinations and load cases of the same-span screen.</summary>
        public void UpdateLoadFactors(CombinationsAndLoadCases loadFactors) => CombinationsAndLoadCases = loadFactors;

        public void UpdateGammaM1(double gammaM1) => CalculationSettings.GammaM1 = gammaM1;

        /// <summary>The bridging (struts) of the cantilever.</summary>
        public void UpdateBridging(int bridging) => StrutsCant = bridging;

        /// <summary>The struts of the purlin's result: the first bay's, and the second bay's by reference.</summary>
        public int NumberSelectedPurlinStruts { get => StrutsFirstBay; set => StrutsFirstBay = value; }

        public int StrutCountByReference { get => StrutsSecondBay; set => StrutsSecondBay = value; }

        /// <summary>The profile's first three letters: the reference height the profiles are filtered by.</summary>
        public string GalsaTorAnalasys { get => ReferenceHeight; set => ReferenceHeight = value; }

        public void UpdateMaterialParamanetrDeflectionDesignLoad(double value) => MaterialEaveDefLimit = value;

        public void UpdateGammaM1Top(double value) => GammaM1Top = value;

        public void UpdateMaterialParamanetr(double value) => MaterialProtectUnit = value;

        public void UpdateInput(double value) => ZedEave = value;

        public void UpdateStrutsSelection(double value) => DistanceFromRightEave = value;

        public void UpdateCriticalBucklingFactor(double value) => CoatingMaterial = value;

        public void UpdateOverWriteStability(bool value) => IsOverWriteStab = value;

        public void UpdateWriteStabilityInputsToPDF(bool value) => IsWriteStabilityInputsToPDF = value;

        public double MaterialEaveDefLimit { get; private set; }

        public double GammaM1Top { get; private set; }

        public double MaterialProtectUnit { get; private set; }

        public double ZedEave { get; private set; }

        public double DistanceFromRightEave { get; private set; }

        public double CoatingMaterial { get; private set; }

        public bool IsOverWriteStab { get; private set; }

        public bool IsWriteStabilityInputsToPDF { get; private set; }

        public double FormingMachineMaxLengthMm { get; set; }

        public bool FormingMachineIsExpandedMode { get; set; }

        public bool IsExpandFlangeToCantilever { get; set; }
    }
}
