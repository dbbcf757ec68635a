/*
 * Clears its previous items, then adds the plates and solid blocks of each connected beam that is
 * valid for analysis, is not the owner beam, and is neither a gap beam nor a joint beam. Plates of
 * gap and joint beams are handled in AddParts.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using SyneLin.ConnectionPresenter;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.Presentation.Scene3D;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	class AddPlates : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Any()) //BIMsupport
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			if (source.ConnectionOperations.ConnectionModel == null)
			{
				return;
			}

            foreach (IConnectedBeam beam in source.ConnectionOperations.ConnectionModel.Beams.Values)
            {
				// A beam counts as a gap beam when its OperationId has the 0x40000000 bit set, and
				// as a joint when its BeamType contains the Joint flag.
				if (beam.BeamType != BeamType.OwnerBeam && beam.IsValidForAnalysis
					&& (beam.OperationId & 0x40000000) <= 0 
					&& (beam.BeamType & BeamType.Joint) != BeamType.Joint)
				{
					foreach (IPlate plate in beam.Plates.Values)
					{

						IModelItem addPlate = plate as IModelItem;
						var holes = source.ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(plate);
						if (holes != null)
						{
							// A plate becomes a BoltedPlateVM when any fastener on its grids has a
							// SizeFactor above 1.
							if (holes.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1)))
							{
								addPlate = new BoltedPlateVM(plate, holes.ToList());
							}
						}
						target.AddDataElement(addPlate);
						cache.Add(addPlate);
					}
					foreach (ISolidBlock part in beam.Solids)
					{
						IModelItem add = part as IModelItem;
						target.AddDataElement(add);
						cache.Add(add);
					}
				}
            }
		}
	}
}
