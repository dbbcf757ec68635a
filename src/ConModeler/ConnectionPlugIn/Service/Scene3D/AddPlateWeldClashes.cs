/*
 * Replaces the items it added on the last run with one PlateWeldClashElementVM for each plate weld
 * clash in the connection model. Each new item is recorded in cache so the next run can remove it.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.Presentation.Scene3D;
using SyneLin.ConnectionPresenter;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	class AddPlateWeldClashes : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Any()) //BIMsupport
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			IConnectionModel cm = source.ConnectionOperations.ConnectionModel;

			// With no model or no clashes, nothing is added, and the cache stays empty after clearing.
			if (cm?.PlateWeldClashes.Values.Count > 0)
			{
				foreach (var dummy in cm.PlateWeldClashes.Values)
				{
					// Each wrapper carries exactly one clash.
					var line = new PlateWeldClashElementVM() { PlateWeldClash = dummy };
					target.AddDataElement(line);
					cache.Add(line);
				}
			}
		}
	}
}
