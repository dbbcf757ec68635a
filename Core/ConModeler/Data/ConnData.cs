using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ConModeler.ConnectionPlugIn;

namespace ConModeler.Data
{
    /// <summary>
    /// One connection of the modeller's project: its header, its members, operations, loads,
    /// forces, dissipative zones and temperatures by id.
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

        [DataMember]
        public Dictionary<int, LoadEffectData> Loads { get; set; } = new Dictionary<int, LoadEffectData>();

        [DataMember]
        public Dictionary<int, InternalForcesData> Forces { get; set; } = new Dictionary<int, InternalForcesData>();

        [DataMember]
        public Dictionary<int, InternalForcesData> ForcesPercentage { get; set; } = new Dictionary<int, InternalForcesData>();

        [DataMember]
        public Dictionary<int, DissipativeItemData> DissipativeZones { get; set; } = new Dictionary<int, DissipativeItemData>();

        [DataMember]
        public Dictionary<int, TemperatureData> TemperatureComponents { get; set; } = new Dictionary<int, TemperatureData>();
    }
}
