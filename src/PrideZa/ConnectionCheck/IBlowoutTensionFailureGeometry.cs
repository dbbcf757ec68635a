/*
 * Blowout anchor data keyed by 3D segment, settable so that callers can replace the whole
 * dictionary.
 */
using System.Collections.Generic;
using CI.Geometry3D;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;

namespace PrideZa.ConnectionCheck
{
	public interface IBlowoutTensionFailureGeometry
	{
		IDictionary<ISegment3D, BlowOutAnchorsData> BlowOutAnchorsData { get; set; }
	}
}
