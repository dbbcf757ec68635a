/*
 * Both methods return nothing and work only through the ConeBreakoutAreasCalculatorWrapper passed
 * in, so their inputs and results travel through that shared object.
 */
using SyneLin.Connections.Model;
using CI.Geometry3D;

using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
	public interface IConeBreakoutSpecificCheck
	{
		void GetAnchorGeometryData(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper);

		void ExecuteConeBreakoutChecks(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper);
	}
}
