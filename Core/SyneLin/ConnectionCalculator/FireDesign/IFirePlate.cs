using CI.StructModel.Libraries.Material;

namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// A plate steel's stress-strain diagram at temperature.
    /// </summary>
    public interface IFirePlate
    {
        /// <summary>The diagram's points (strain, stress); point 1 is the yield point.</summary>
        ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel material, double materialSafetyFactor);

        /// <summary>The standard the diagram comes from.</summary>
        string GetPlateFireStandard();
    }
}
