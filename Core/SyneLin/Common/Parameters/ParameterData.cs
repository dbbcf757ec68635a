using System;
using System.Runtime.Serialization;

namespace SyneLin.Common.Parameters
{
    /// <summary>
    /// A parameter of a connection, kept in its data contract under its id: its name and its value
    /// (a number, or an expression over the connection's parameters).
    /// </summary>
    [Serializable]
    [DataContract]
    [WsDataRecordAttribute]
    public class ParameterData
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        public static void Copy(ParameterData from, ParameterData to)
        {
            to.Id = from.Id;
            to.Name = from.Name;
            to.Value = from.Value;
        }
    }
}
