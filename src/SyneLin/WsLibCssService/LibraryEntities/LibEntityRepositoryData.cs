/*
 * Serializable data-contract holder for int-keyed dictionaries of materials, cross sections and
 * bolt assemblies, plus a version number, used for storing to and reading from file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.LibraryEntities
{
	/// <summary>
	/// Data structure to store to and read from file
	/// </summary>
	[Serializable]
	[DataContract]
	public class LibEntityRepositoryData
	{
		/// <summary>
		/// New instances start with empty dictionaries and with Version set to this value.
		/// </summary>
		public const int CurrentVersion = 1;

		[DataMember]
		public Dictionary<int, MaterialData> Materials { get; set; } = new Dictionary<int, MaterialData>();

		[DataMember]
		public Dictionary<int, CrossSectionData> CrossSections { get; set; } = new Dictionary<int, CrossSectionData>();

		[DataMember]
		public Dictionary<int, BoltAssemblyData> BoltAssemblies { get; set; } = new Dictionary<int, BoltAssemblyData>();

		[DataMember]
		public int Version { get; set; } = CurrentVersion;
	}
}
