/*
 * Tells what a change to the results deleted: nothing, a girder or a connection.
 */
using MyToolkit.Model;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.MezzanineFloors.ViewModels.Results;

namespace Pelvilor.MezzanineFloors.ViewModels.Results;
public enum DeleteResultsChangedType
{
	Nothing,
	DeleteGirder,
	DeleteConnection
}
