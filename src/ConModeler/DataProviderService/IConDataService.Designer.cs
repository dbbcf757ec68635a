using SyneLin.Common;
using SyneLin.WsBase.DataProvider;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SyneLin.Connections.Model;
using CI.ApplicationSettings.Cost;
using CI.ApplicationSettings.PreDesign;
using ConModeler.ConnectionPlugIn.DataContract;

namespace ConModeler.DataProviderService
{
	/// <summary>
	/// Web service data provider methods for connection modelling and design rules
	/// </summary>
	[WsServiceInterface]
	[Guid("7A4DAC6E-F792-415A-B28C-2198F62CE654")]
	public interface IConDataService : IWsDataProviderBase<ConModeler.Data.ConDataContract>, ICloudStorage<ConModeler.Data.ConDataContract>
	{
		/// <summary>
		/// Writes the connection model to JSON
		/// </summary>
		[WsServiceMethod]
		StringParam WriteConnectionModelToJSON();

		/// <summary>
		/// Applies template to the current connection and return model
		/// </summary>
		[WsServiceMethod]
		StringParam ApplyTemplateToJSON(StringParam template);

		[WsServiceMethod]
		StringParam ApplySimpleTemplateToJSON(StringParam template, IntParam mainMember, List<IntParam> attachedMembers);

		/// <summary>
		/// Applies template to the set of connection.
		/// </summary>
		[WsServiceMethod]
		void ApplyTemplate(List<int> connIDs, byte[] template, byte[] settings);

		[WsServiceMethod]
		List<WsDataRecord> ApplySimpleTemplateProject(System.Guid connectionId, string templateFilePath, TemplateSetting setting, int mainMember, List<int> AttachedMembers);

		/// <summary>
		/// Calculates all connections.
		/// </summary>
		[WsServiceMethod]
		ConModeler.Data.CalculateAllResult CalculateAll();

		/// <summary>
		/// Run calculate all batch process
		/// </summary>
		[WsServiceMethod]
		ConModeler.Data.CalculateAllResult PrepareForCreateReport();

		/// <summary>
		/// Get easy protocol
		/// </summary>
		[WsServiceMethod]
		StringParam GetEasyProtocol();

		/// <summary>
		/// Get summary results
		/// </summary>
		[WsServiceMethod]
		StringParam GetSummaryResults();

		/// <summary>
		/// Get result data
		/// </summary>
		[WsServiceMethod]
		StringParam GetResultData();

		/// <summary>
		/// Overwrite TCD model
		/// </summary>
		[WsServiceMethod]
		void OverwriteModel(ConModeler.Data.ConDataContract newData);

		/// <summary>
		/// Initializes app settings in new item
		/// </summary>
		void InitializeAppSettings(CodeType codeType);

		/// <summary>
		/// Refreshes app settings
		/// </summary>
		void RefreshAppSettings(CI.ProjectData.IAppSettings applicationSettings);

		/// <summary>
		/// Gets the cost settings
		/// </summary>
		ICostSettings GetCostSettings();
		/// <summary>
		/// Gets the pre design settings
		/// </summary>
		IPDSettings GetPreDesignSettings();

		/// <summary>
		/// Deletes all operations except the frame
		/// </summary>
		void DeleteAllOperations(System.Guid connectionId);
	}
}
