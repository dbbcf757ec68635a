using System;
using System.Runtime.Serialization;

namespace SyneLin.Common.Parameters
{
    /// <summary>
    /// A parameter of a connection, kept in its data contract under its id.
    /// </summary>
    [Serializable]
    [DataContract]
    [WsDataRecordAttribute]
    public class ParameterData
    {
        [DataMember]
        public int Id { get; set; }

        public static void Copy(ParameterData from, ParameterData to)
        {
            to.Id = from.Id;
        }
    }
}
