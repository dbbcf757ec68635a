/*
 * Produces an independent copy of a connection's data. Clone starts from a freshly constructed
 * contract, whose default header and empty dictionaries become the targets. It then fills each
 * collection entry by entry, either through the element's own Clone or through a static Copy into
 * a new element. A null source collection is skipped, so the clone holds an empty dictionary there
 * instead of null.
 */
using SyneLin.Common;
using SyneLin.Common.Parameters;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

namespace ConModeler.ConnectionPlugIn
{
	// DataRecord type: ConnectionDataContract
	// Ident type: Connection
	public partial class ConnectionDataContract
	{
		/// <summary>
		/// Keys are reused as they are, so each dictionary in the clone has exactly the source's
		/// keys. The obsolete CodeSetup is not carried over.
		/// </summary>
		public ConnectionDataContract Clone()
		{
			var newData = new ConnectionDataContract();
			if (this.HeaderData != null)
			{
				// Copies into the default header that the constructor created, so the source's
				// ConnectionID replaces that header's new Guid. With a null source header the
				// clone keeps the default header and its new ID.
				ConnectionHeaderData.Copy(this.HeaderData, newData.HeaderData);
			}
			if (this.Materials != null)
			{
				foreach (var item in this.Materials)
				{
					// Clone's result is cast back to MaterialData, so it must be that type or the
					// cast throws InvalidCastException; the bolt assembly and pin loops below rely
					// on the same rule.
					newData.Materials.Add(item.Key, (SyneLin.WsLibCssService.MaterialData)item.Value.Clone());
				}
			}
			if (this.CrossSections != null)
			{
				foreach (var item in this.CrossSections)
				{
					newData.CrossSections.Add(item.Key, item.Value.Clone());
				}
			}
			if (this.BoltAssembly != null)
			{
				foreach (var item in this.BoltAssembly)
				{
					newData.BoltAssembly.Add(item.Key, (SyneLin.WsLibCssService.BoltAssemblyData)item.Value.Clone());
				}
			}
			if (this.Pin != null)
			{
				foreach (var item in this.Pin)
				{
					newData.Pin.Add(item.Key, (SyneLin.WsLibCssService.PinData)item.Value.Clone());
				}
			}
			if (this.Beams != null)
			{
				foreach (var item in this.Beams)
				{
					var newBeamData = new BeamData();
					// BeamData.Copy sets every property of the new beam, including a cloned
					// library item.
					BeamData.Copy(item.Value, newBeamData);
					newData.Beams.Add(item.Key, newBeamData);
				}
			}
			if (this.Loads != null)
			{
				foreach (var item in this.Loads)
				{
					var newLoadEffect = new LoadEffectData();
					LoadEffectData.Copy(item.Value, newLoadEffect);
					newData.Loads.Add(item.Key, newLoadEffect);
				}
			}
			if (this.Parameters != null)
			{
				foreach (var item in this.Parameters)
				{
					var newParameterData = new ParameterData();
					ParameterData.Copy(item.Value, newParameterData);
					newData.Parameters.Add(item.Key, newParameterData);
				}
			}
			if (this.ParamModelLinks != null)
			{
				foreach (var item in this.ParamModelLinks)
				{
					var newParameterModelLink = new ParameterModelLink();
					ParameterModelLink.Copy(item.Value, newParameterModelLink);
					newData.ParamModelLinks.Add(item.Key, newParameterModelLink);
				}
			}
			if (this.Forces != null)
			{
				foreach (var item in this.Forces)
				{
					var newForces = new InternalForcesData();
					// Forces and ForcesPercentage share the InternalForcesData element type and
					// the same Copy, but each is filled into its own dictionary.
					InternalForcesData.Copy(item.Value, newForces);
					newData.Forces.Add(item.Key, newForces);
				}
			}
			if (this.ForcesPercentage != null)
			{
				foreach (var item in this.ForcesPercentage)
				{
					var newForcesPercentage = new InternalForcesData();
					InternalForcesData.Copy(item.Value, newForcesPercentage);
					newData.ForcesPercentage.Add(item.Key, newForcesPercentage);
				}
			}
			if (this.OpCommands != null)
			{
				foreach (var item in this.OpCommands)
				{
					var newOpCommand = new OpCommandData();
					OpCommandData.Copy(item.Value, newOpCommand);
					newData.OpCommands.Add(item.Key, newOpCommand);
				}
			}
			if (this.DissipativeZones != null)
			{
				foreach (var item in this.DissipativeZones)
				{
					var newDissipativeZones = new DissipativeItemData();
					DissipativeItemData.Copy(item.Value, newDissipativeZones);
					newData.DissipativeZones.Add(item.Key, newDissipativeZones);
				}
			}
			if (this.TemperatureComponents != null)
			{
				foreach (var item in this.TemperatureComponents)
				{
					var newTemperatureComponents = new TemperatureData();
					TemperatureData.Copy(item.Value, newTemperatureComponents);
					newData.TemperatureComponents.Add(item.Key, newTemperatureComponents);
				}
			}
			if (this.ReportSetup != null)
			{
				foreach (var item in this.ReportSetup)
				{
					var newReportSetups = new ReportSetupData();
					ReportSetupData.Copy(item.Value, newReportSetups);
					newData.ReportSetup.Add(item.Key, newReportSetups);
				}
			}
			if (this.ConnectionsInProject != null)
			{
				foreach (var item in this.ConnectionsInProject)
				{
					// Values are strings, which are immutable, so adding the same references still
					// gives an independent copy.
					newData.ConnectionsInProject.Add(item.Key, item.Value);
				}
			}
			if (this.ClippingBox != null)
			{
				foreach (var item in this.ClippingBox)
				{
					var clippingBoxData = new ClippingBoxData();
					ClippingBoxData.Copy(item.Value, clippingBoxData);
					newData.ClippingBox.Add(item.Key, clippingBoxData);
				}
			}
			// Results are not copied. The constructor already gave the clone empty results, and a
			// non-null source only replaces them with another empty instance, so the clone starts
			// with no cost estimates.
			if (this.CostEstimationResults != null)
			{
				newData.CostEstimationResults = new CostEstimationResults();
			}
			if (this.AppliedTemplates != null)
			{
				foreach (var item in AppliedTemplates)
				{
					var newAppliedTemplate = new AppliedTemplate();
					AppliedTemplate.Copy(item.Value, newAppliedTemplate);
					newData.AppliedTemplates.Add(item.Key, newAppliedTemplate);
				}
			}
			return newData;
		}
	}
}
