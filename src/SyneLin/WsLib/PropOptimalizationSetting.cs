/*
 * Data contract holding a list of property definitions.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{ 
    [DataContract]
    public class PropOptimalizationSetting
    {
        #region Constructors
        public PropOptimalizationSetting()
        {
            // DataContractSerializer does not run this constructor, so after deserialization the
            // list comes only from the data.
            OptimizedPropDefinitions = new List<OptimizedPropDef>();
        }
        #endregion

        #region Data Members
        [DataMember]
        public List<OptimizedPropDef> OptimizedPropDefinitions { get; set; }
        #endregion
    }
}
