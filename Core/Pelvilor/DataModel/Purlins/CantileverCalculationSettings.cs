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
