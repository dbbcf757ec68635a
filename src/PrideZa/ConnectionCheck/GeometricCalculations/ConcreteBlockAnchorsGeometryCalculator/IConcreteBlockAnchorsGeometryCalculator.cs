/*
 * Each of the two distances, to the nearest anchor and to the nearest concrete block edge, comes
 * in a plain and a clear form, all taking one anchor.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ConcreteBlockAnchorsGeometryCalculator
{
	public interface IConcreteBlockAnchorsGeometryCalculator
	{
		// methods for obtaining distances for bearing calculation
		double GetClearDistanceToNearestAnchor(IConnector anchor);

		double GetClearDistanceToNearestConcreteBlockEdge(IConnector anchor);

		double GetDistanceToNearestAnchor(IConnector anchor);

		double GetDistanceToNearestConcreteBlockEdge(IConnector anchor);
	}
}
