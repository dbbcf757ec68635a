using SyneLin.WsLibCssService;

namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// The fire design of a code: the steel's reduction at temperature and the plates' temperatures.
    /// </summary>
    public interface IFireDesignService
    {
        /// <summary>The steel's fire design by the code (the fire resistance check of a kit when asked).</summary>
        ISteelFireDesign GetSteelFireDesign(bool fireResistanceCheck, CodeType codeType);

        IFireTemperatureCalculator GetFireTemperatureCalculator(CodeType codeType);
    }
}
