namespace GALVENO.Services.Steel.FireDesign
{
    /// <summary>
    /// A bolt's strength reduction factor kb,theta at a temperature (kelvin).
    /// </summary>
    public interface IBoltStrategy
    {
        double GetBoltkbTheta(double temperature);
    }
}
