/*
 * Serializable state of one connection: a header plus keyed collections of materials,
 * cross-sections, beams, loads, forces, operations and other items. Each collection is a
 * dictionary keyed by an int Id, except ConnectionsInProject, which is keyed by Guid. The
 * constructor gives each of these collections an empty dictionary, so callers can add entries
 * without null checks. Clone and DataRecorderUpdate, in the other parts of this partial class,
 * read and write these same properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Common.Parameters;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
	public partial class ConnectionDataContract
	{
		[DataMember]
		public ConnectionHeaderData HeaderData { get; set; }

		/// <summary>
		/// The constructor leaves this obsolete dictionary null, and neither Clone nor GetDict
		/// refers to it.
		/// </summary>
		[DataMember]
		[Obsolete("Project settings used instead.")]
		public Dictionary<int, SyneLin.WsLib.WsLibData> CodeSetup { get; set; }

		[DataMember]
		public Dictionary<int, SyneLin.WsLibCssService.MaterialData> Materials { get; set; }

		[DataMember]
		public Dictionary<int, SyneLin.WsLibCssService.CrossSectionData> CrossSections { get; set; }

		[DataMember]
		public Dictionary<int, BeamData> Beams { get; set; }

		[DataMember]
		public Dictionary<int, LoadEffectData> Loads { get; set; }

		[DataMember]
		public Dictionary<int, InternalForcesData> Forces { get; set; }

		[DataMember]
		public Dictionary<int, InternalForcesData> ForcesPercentage { get; set; }

		[DataMember]
		public Dictionary<int, OpCommandData> OpCommands { get; set; }

		[DataMember]
		public Dictionary<int, DissipativeItemData> DissipativeZones { get; set; }

		[DataMember]
		public Dictionary<int, TemperatureData> TemperatureComponents { get; set; }

		[DataMember]
		public Dictionary<int, ReportSetupData> ReportSetup { get; set; }

		[DataMember]
		public Dictionary<int, SyneLin.WsLibCssService.BoltAssemblyData> BoltAssembly { get; set; }

		[DataMember]
		public Dictionary<int, SyneLin.WsLibCssService.PinData> Pin { get; set; }

		/// <summary>
		/// Maps a Guid to a string value. GetDict has no case for this collection, so change
		/// records cannot address it.
		/// </summary>
		[DataMember]
		public Dictionary<Guid, string> ConnectionsInProject { get; set; }

		[DataMember]
		public Dictionary<int, ParameterData> Parameters { get; set; }

		[DataMember]
		public Dictionary<int, ParameterModelLink> ParamModelLinks { get; set; }

		[DataMember]
		public Dictionary<int, ClippingBoxData> ClippingBox { get; set; }

		[DataMember]
		public CostEstimationResults CostEstimationResults { get; set; }

		[DataMember]
		public Dictionary<int, AppliedTemplate> AppliedTemplates { get; set; }

		/// <summary>
		/// DataContractSerializer builds objects without running this constructor, so after
		/// deserialization a collection absent from the payload is null. Clone checks each
		/// collection for null to cover that case.
		/// </summary>
		public ConnectionDataContract()
		{
			HeaderData = ConnectionHeaderData.Default;
			Materials = new Dictionary<int, SyneLin.WsLibCssService.MaterialData>();
			CrossSections = new Dictionary<int, SyneLin.WsLibCssService.CrossSectionData>();
			Beams = new Dictionary<int, BeamData>();
			Loads = new Dictionary<int, LoadEffectData>();
			Forces = new Dictionary<int, InternalForcesData>();
			ForcesPercentage = new Dictionary<int, InternalForcesData>();
			OpCommands = new Dictionary<int, OpCommandData>();
			DissipativeZones = new Dictionary<int, DissipativeItemData>();
			TemperatureComponents = new Dictionary<int, TemperatureData>();
			ReportSetup = new Dictionary<int, ReportSetupData>();
			BoltAssembly = new Dictionary<int, SyneLin.WsLibCssService.BoltAssemblyData>();
			Pin = new Dictionary<int, SyneLin.WsLibCssService.PinData>();
			ConnectionsInProject = new Dictionary<Guid, string>();
			Parameters = new Dictionary<int, ParameterData>();
			ParamModelLinks = new Dictionary<int, ParameterModelLink>();
			ClippingBox = new Dictionary<int, ClippingBoxData>();
			CostEstimationResults = new CostEstimationResults();
			AppliedTemplates = new Dictionary<int, AppliedTemplate>();
		}
	}
}
