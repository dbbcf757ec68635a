using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// Calculation settings of the eaves beam, saved with EavesData.
    /// </summary>
    [DataContract]
    public class EavesCalculationSettings
    {
        /// <summary>
        /// Each read builds a new instance, so callers can change the result without affecting
        /// later defaults.
        /// </summary>
        public static EavesCalculationSettings Default => new EavesCalculationSettings();
    }
}
