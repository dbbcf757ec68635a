/*
 * Rebuilds the analysis-results scene, starting by removing the items it added on the last run. It
 * adds the plates of non-owner beams that are valid for analysis, and every valid part that is not
 * a negative plate. Each plate is followed by its 2D elements unless the deformed analysis model
 * is shown. For the two stress-strain presentations it also adds a thin plate and a matching 2D
 * element for each base plate anchoring that has a concrete block, so the concrete appears in the
 * scene.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.Presentation.Scene3D;
using AnalysisModelCreatorConnection;
using CI.StructModel.Structure;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	class AddPlateResults : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Any())
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			IConnectionModel model = source.ConnectionOperations?.ConnectionModel;

			if (model == null || setup == null)
				return;
		
            foreach (var bm in model.Beams)
            {
				if (bm.Value.BeamType != BeamType.OwnerBeam && bm.Value.IsValidForAnalysis)
				{
					foreach (var p in bm.Value.Plates)
					{
						target.AddDataElement(p.Value as IModelItem);
						cache.Add(p.Value as IModelItem);				
						
						if (!setup.DrawSetup.AnalysisModelDeformed)
						{
							foreach (IElement2D el in (p.Value as IMember2D).Elements2D)
							{
								target.AddDataElement(el);
								cache.Add(el);
							}
						}
					}
				}
            }
			foreach (var c in model.Parts)
			{			
				if (c.Value.IsValidForAnalysis)
				{
					// Parts that are not plates give null here, which is not true, so only
					// negative plates are skipped.
					if ((c.Value as IPlate)?.IsNegative() != true)
					{
						var model_part = c.Value as IModelItem;
						target.AddDataElement(model_part);
						cache.Add(model_part);
						if (model_part is IPlate && !setup.DrawSetup.AnalysisModelDeformed)
						{
							foreach (IElement2D el in (model_part as IMember2D)?.Elements2D)
							{
								target.AddDataElement(el);
								cache.Add(el);
							}
						}
					}
				}
			}

            if (setup.DrawSetup.SelectedPresentation == eSelectedPresentation.StressStrain || 
                setup.DrawSetup.SelectedPresentation == eSelectedPresentation.StressStrainPlateConcrete)
            {
				// Draw concrete
				int maxIdOfPlates = AnalysisModelCreatorOperations.GetMaxUidPlates(model);
				var basePlateAnchorings = AnalysisModelCreatorOperations.GetBasePlateAnchorings(model);
				if (basePlateAnchorings != null && basePlateAnchorings.Any())
				{
					foreach (IAnchorGrid ag in basePlateAnchorings)
					{
						if (ag.ConcreteBlock == null)
							continue;

						// The block's UniqueId is offset by the value from GetMaxUidPlates; with
						// 12 there and a block id of 3, the concrete plate gets id 15, and that
						// same id links the Plate to its Element2D.
						int concreteNegativePlateId = maxIdOfPlates + ag.ConcreteBlock.UniqueId;

						var part = new Plate() { UniqueId= concreteNegativePlateId, Thickness = 1e-3 };				
						target.AddDataElement(part);
						cache.Add(part);

						if (ag.BasePlate != null)
						{
							IElement2D el2d = new Element2D();
							el2d.Id = concreteNegativePlateId;
							el2d.Thickness = 1e-3;
							el2d.GeometricRegion = ag.ConcreteBlock.Geometry;

							// The region takes its axes from the base plate's local system, so the
							// concrete element is oriented like the base plate.
							CI.Geometry3D.IMatrix44 m = ag.BasePlate.LCS as CI.Geometry3D.Matrix44;
							(el2d.GeometricRegion as CI.Geometry3D.Region3D).CoordinateSystem = new CI.Geometry3D.CoordSystemByVector(m.AxisX, m.AxisY, m.AxisZ);

							target.AddDataElement(el2d);
							cache.Add(el2d);
						}
					}
				}
			}
		}
	}
}
