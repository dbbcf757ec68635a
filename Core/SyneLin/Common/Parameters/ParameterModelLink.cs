using System;
using System.Runtime.Serialization;

namespace SyneLin.Common.Parameters
{
    /// <summary>
    /// A link between a connection's parameter and the model item it drives, kept under its id: the
    /// value of the operation's data under the property's id takes the parameter's value.
    /// </summary>
    [Serializable]
    [DataContract]
    [WsDataRecordAttribute]
    public class ParameterModelLink
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember(Name = "parameter_id")]
        public int ParameterId { get; set; }

        [DataMember(Name = "operation_id")]
        public int OperationId { get; set; }

        [DataMember(Name = "property_id")]
        public int PropertyId { get; set; }

        public static void Copy(ParameterModelLink from, ParameterModelLink to)
        {
            to.Id = from.Id;
            to.ParameterId = from.ParameterId;
            to.OperationId = from.OperationId;
            to.PropertyId = from.PropertyId;
        }
    }
}
