namespace GALVENO.Services.Steel.FireDesign
{
    /// <summary>
    /// A weld's strength reduction factor kw,theta at a temperature (kelvin).
    /// </summary>
    public interface IWeldStrategy
    {
        double GetWeldkwTheta(double temperature);
    }
}
