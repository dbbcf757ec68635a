using ConModeler.Data;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.MprlModel;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Runtime.InteropServices;

namespace ConModeler.ConnectionPlugIn.Service
{
	/// <summary>
	/// Web service interface for new connection items
	/// </summary>
	[WsServiceInterface]
	[Guid("3CB925E4-CA9B-45C7-B4E1-C1F1241BA935")]
	public interface INewConItemService
	{
		/// <summary>
		/// Gets bolt assembly data corresponding to the specified mprl id
		/// </summary>
		/// <param name="mprlId">Mprl id</param>
		/// <remarks>Material information is gained through the standard</remarks>
		[WsServiceMethod]
		BoltAssemblyData GetBoltAssemblyData(FastenerMprlData mprlId, NewConItemDataContract data);

		/// <summary>
		/// Gets bolt material data corresponding to the specified mprl id
		/// </summary>
		/// <param name="mprlId">Mprl id</param>
		/// <returns>Material data corresponding to the specified mprl id</returns>
		MaterialMprlData ExtractMaterialMprlData(FastenerMprlData mprlId, CodeType designCode);
		/// <summary>
		/// Looks up rolled cross-section data by name, form code and material. The userName
		/// argument defaults to null. Optional defaults in C# are compiled into each call site, so
		/// changing the default here takes effect only in callers that are rebuilt.
		/// </summary>
		CrossSectionData GetRolledCrossSectionData(string cssName, CssType formCode, MaterialMprlData material, string userName = null);

		/// <summary>
		/// Converts project from EN nation to selected one
		/// </summary>
		ConDataContract ConvertProjectFromEN(ConDataContract sourceProject, string settingJson);
	}
}
