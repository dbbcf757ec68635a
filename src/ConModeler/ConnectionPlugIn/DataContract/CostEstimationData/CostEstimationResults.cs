using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Common;


namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
    /// <summary>
    /// To data
    /// </summary>
    [Serializable]  
    [WsDataRecord]
    [DataContract]
    public class CostEstimationResults 
    {
        /// <summary>
        /// Cost estimation for steel items
        /// </summary>
        [DataMember]  
        public IList<CostEstimationItemSteel> SteelCosts { get; set; }

        /// <summary>
        /// Cost estimation for weld items
        /// </summary>
        [DataMember]
        public IList<CostEstimationItemWeld> FilletWeldCosts { get; set; }
        /// <summary>
        /// Cost estimation for weld items
        /// </summary>
        [DataMember]
        public IList<CostEstimationItemWeld> ButtWeldCosts { get; set; }

        /// <summary>
        /// Cost estimation for bolt items
        /// </summary>
        [DataMember]
        public IList<CostEstimationItemBolt> BoltCosts { get; set; }
        /// <summary>
        /// Cost estimation for drilling holes, cuts etc.
        /// </summary>
        [DataMember]
        public double HoleDrillingCost { get; set; }

        /// <summary>
        /// Total cost
        /// </summary>
        [DataMember]
        public double TotalEstimatedCost { get; set; }

        /// <summary>
        /// Log message
        /// </summary>
        [DataMember]
        public string LogMessage{ get; set; }
    }
}
