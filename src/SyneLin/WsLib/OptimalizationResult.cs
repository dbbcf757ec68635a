/*
 * Data contract holding one serialized list of results of type T.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    [DataContract] public class OptimalizationResult<T>
    {
        #region Data Members
        [DataMember]
        public List<T> Values { get; set; }
        #endregion
    }
}
