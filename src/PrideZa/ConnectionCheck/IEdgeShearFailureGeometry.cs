using System.Collections.Generic;
using CI.Geometry3D;

namespace PrideZa.ConnectionCheck
{
	/// <summary>
	/// Per-segment and per-load-case geometry for concrete edge breakout in shear; the outer int
	/// keys are load case IDs.
	/// </summary>
	public interface IEdgeShearFailureGeometry
	{
		/// <summary>
		/// Gets or sets the geometrical Ca reduction due to edge. 
		/// </summary>
		IDictionary<int, IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>>> AvcAreas { get; set; }

		/// <summary>
		/// Gets or sets the Ca for LC max/min (NormX NormY).
		/// </summary>
		IDictionary<ISegment3D, double> CaNorm { get; set; }

		/// <summary>
		/// Gets or sets the Ca for LC max/min,  (ShearAngle).
		/// </summary>
		IDictionary<ISegment3D, double> CaPerp { get; set; }

		/// <summary>
		/// Gets or sets the Ca max for LC max/min (ShearAngle).
		/// </summary>
		IDictionary<ISegment3D, double> CaPerpMax { get; set; }

		/// <summary>
		/// Gets or sets the spacings on segment.
		/// </summary>
		IDictionary<ISegment3D, double> Spacings { get; set; }

		/// <summary>
		/// Gets or sets the Ca reduction factors (due to edges and spacing) (Load case ID).
		/// </summary>
		IDictionary<int, IDictionary<ISegment3D, double>> CaReductionsPerLoadCase { get; set; }

		/// <summary>
		/// Gets or sets the integral forces per critical segment and LC.
		/// </summary>
		IDictionary<int, IDictionary<ISegment3D, double>> CriticalSegmentsLoadCaseIntegralForces { get; set; }

		/// <summary>
		/// Gets or sets the angles between segment and loadcase force.
		/// </summary>
		IDictionary<int, IDictionary<ISegment3D, double>> CriticalSegmentsLoadCaseForceAngles { get; set; }

		/// <summary>
		/// Gets or sets the integral force eccentricities.
		/// </summary>
		IDictionary<int, IDictionary<ISegment3D, double>> GridLoadCaseIntegralForceEccentricities { get; set; }

		/// <summary>
		/// Gets or sets the if grids are too distant from segment in LC.
		/// </summary>
		IDictionary<int, IList<ISegment3D>> IsLoadCaseGridTooDistantFromSegment { get; set; }

		/// <summary>
		/// Gets or sets the information about reduced Ca1.
		/// </summary>
		IDictionary<ISegment3D, bool> IsCa1Reduced { get; set; }
	}
}
