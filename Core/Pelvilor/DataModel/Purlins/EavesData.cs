using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// Saved input of the eaves beam, held by SideRailsEavesBeamModel.
    /// </summary>
    [DataContract]
    public class EavesData
    {
        [DataMember]
        public EavesCalculationSettings CalculationSettings { get; set; }
    }
}
