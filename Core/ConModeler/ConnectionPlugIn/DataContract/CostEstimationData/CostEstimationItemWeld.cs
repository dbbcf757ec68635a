using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
    /// <summary>
    /// The estimated cost of one weld item of the connection.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CostEstimationItemWeld : ICostEstimationItemBase
    {
        [DataMember]
        public int UniqueId { get; set; }

        [DataMember]
        public double UnitCost { get; set; }

        [DataMember]
        public double Cost { get; set; }

        [DataMember]
        public double TotalWeight { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
