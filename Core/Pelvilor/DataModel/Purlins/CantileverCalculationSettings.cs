using System.Reflection;
using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// Calculation settings of the cantilever purlin: the same-span settings and the cantilever's
    /// own values, which CantileverSettingsViewModel loads and applies.
    /// </summary>
    [DataContract]
    public class CantileverCalculationSettings : SameSpanDataCalculationSettings
    {
        /// <summary>
        /// The settings a new cantilever starts with: the same-span defaults, gamma M1 of 1, the
        /// cantilever at most 0.6 of the span (the standard input check's ratio), and the same-span
        /// negative-deflection and zero-moment values for the cantilever's own ones.
        /// </summary>
        public static CantileverCalculationSettings DefaultCantilever(CountryCode countryCode)
        {
            var defaults = Default;
            var settings = new CantileverCalculationSettings { GammaM1 = 1.0, CantileverLengthLimitRatio = 0.6 };
            foreach (var property in typeof(SameSpanDataCalculationSettings).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(settings, property.GetValue(defaults));
            settings.NegativeDeflectionMomentRatio = defaults.NegativeDeflectionMomentRatioSS;
            settings.ZeroMomentLimitPosition = defaults.ZeroMomentLimitPositionSS;
            return settings;
        }

        [DataMember]
        public double NearSupportPosition { get; set; }

        [DataMember]
        public double RotationRigidity { get; set; }

        [DataMember]
        public double GammaM1 { get; set; }

        [DataMember]
        public double CantileverLengthLimitRatio { get; set; }

        [DataMember]
        public bool CantileverTorsion { get; set; }

        [DataMember]
        public double Kz { get; set; }

        [DataMember]
        public double C1c { get; set; }

        [DataMember]
        public double C2c { get; set; }

        [DataMember]
        public double C3c { get; set; }

        [DataMember]
        public double NegativeDeflectionMomentRatio { get; set; }

        [DataMember]
        public bool ManualInputKzKw { get; set; }

        [DataMember]
        public double ZeroMomentLimitPosition { get; set; }
    }
}
