using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ConModeler.ConnectionPlugIn;

namespace ConModeler.Data
{
    /// <summary>
    /// One connection of the modeller's project: its header, its members and its operations by id.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ConnData
    {
        [DataMember]
        public ConnectionHeaderData Header { get; set; } = new ConnectionHeaderData();

        [DataMember]
        public Dictionary<int, BeamData> Beams { get; set; } = new Dictionary<int, BeamData>();

        [DataMember]
        public Dictionary<int, OpCommandData> OpCommands { get; set; } = new Dictionary<int, OpCommandData>();
    }
}
