using CI.StructModel.Libraries.Material;
using SyneLin.ConnectionCalculator.FireDesign;

namespace GALVENO.Services.Steel.FireDesign
{
    /// <summary>
    /// A plate steel's yield strength reduction factor ky,theta and its stress-strain diagram at a
    /// temperature (kelvin).
    /// </summary>
    public interface IPlateStrategy
    {
        double GetPlatekyTheta(double temperature);

        ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel matSteel, double gammaMfi);
    }
}
