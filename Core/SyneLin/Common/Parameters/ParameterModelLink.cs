using System;
using System.Runtime.Serialization;

namespace SyneLin.Common.Parameters
{
    /// <summary>
    /// A link between a connection's parameter and the model item it drives, kept under its id.
    /// </summary>
    [Serializable]
    [DataContract]
    [WsDataRecordAttribute]
    public class ParameterModelLink
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>The parameter the link takes its value from.</summary>
        [DataMember]
        public int ParameterId { get; set; }

        public static void Copy(ParameterModelLink from, ParameterModelLink to)
        {
            to.Id = from.Id;
            to.ParameterId = from.ParameterId;
        }
    }
}
