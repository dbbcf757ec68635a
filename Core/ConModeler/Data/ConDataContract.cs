using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ConModeler.ConnectionPlugIn;
using SyneLin.WsBasicTypes.Data;
using SyneLin.WsLibCssService;

namespace ConModeler.Data
{
    /// <summary>
    /// The connection modeller's project: its connections by id and the record of who saved it
    /// with which version, sealed by a token and its hash.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ConDataContract
    {
        /// <summary>
        /// The project's own data: its code setup.
        /// </summary>
        [DataMember]
        public ConMainData MainData { get; set; } = new ConMainData();

        [DataMember]
        public Dictionary<int, ConnData> Connections { get; set; } = new Dictionary<int, ConnData>();

        /// <summary>The project's settings: its design code.</summary>
        [DataMember]
        public ProjectData ProjectData { get; set; } = new ProjectData();

        /// <summary>The project's materials by id.</summary>
        [DataMember]
        public Dictionary<int, SyneLin.WsLibCssService.MaterialData> Material { get; set; } = new Dictionary<int, SyneLin.WsLibCssService.MaterialData>();

        /// <summary>The project's cross-sections by id.</summary>
        [DataMember]
        public Dictionary<int, SyneLin.WsLibCssService.CrossSectionData> CrossSection { get; set; } = new Dictionary<int, SyneLin.WsLibCssService.CrossSectionData>();

        /// <summary>The materials as the project file writes them, by id.</summary>
        [DataMember]
        public Dictionary<int, SyneLin.WsLibCssService.MaterialData> MaterialForSerialization { get; set; } = new Dictionary<int, SyneLin.WsLibCssService.MaterialData>();

        /// <summary>The project's bolt assemblies by id.</summary>
        [DataMember]
        public Dictionary<int, BoltAssemblyData> BoltAssembly { get; set; } = new Dictionary<int, BoltAssemblyData>();

        /// <summary>The bolt assemblies as the project file writes them, by id.</summary>
        [DataMember]
        public Dictionary<int, BoltAssemblyData> BoltAssemblyForSerialization { get; set; } = new Dictionary<int, BoltAssemblyData>();

        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public bool IsStudent { get; set; }

        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string SecurityString { get; set; }

        [DataMember]
        public List<VersionData> UsersHistory { get; set; }

        /// <summary>
        /// The data of the project's connection of that id as a connection item takes them: its header,
        /// members, operations, loads and components, with the project's code setup, materials,
        /// cross-sections and bolt assemblies.
        /// </summary>
        public ConnectionDataContract CreateConnectionItem(Guid connectionId)
        {
            ConnData connection = Connections.Values.First(c => c.Header.ConnectionID == connectionId);
            return new ConnectionDataContract
            {
                HeaderData = connection.Header,
                CodeSetup = new Dictionary<int, SyneLin.WsLib.WsLibData> { [1] = MainData.CodeSetup },
                Materials = Material,
                CrossSections = CrossSection,
                BoltAssembly = BoltAssembly,
                Beams = connection.Beams,
                OpCommands = connection.OpCommands,
                Loads = connection.Loads,
                Forces = connection.Forces,
                ForcesPercentage = connection.ForcesPercentage,
                DissipativeZones = connection.DissipativeZones,
                TemperatureComponents = connection.TemperatureComponents,
            };
        }
    }
}
