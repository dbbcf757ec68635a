/*
 * Read-only weld and plate values that the weld detailing constraints turn into size and length
 * limits.
 */
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionCheck.Detailing.Data
{
	public interface IWeldDetailingData
	{
		double ConnPartsMaxThickness { get; }

		/// <summary>
		/// In the AISC minimum leg size, a 0.010 m value here selects the 0.0127 row, giving
		/// 0.0047625 m for a fillet weld.
		/// </summary>
		double ConnPartsMinThickness { get; }

		bool IsWeldCircular { get; }

		bool IsWeldUsedInLapJoint { get; }

		double LegSize { get; }

		double ThroatSize { get; }

		double ThicknessOfPlateConnectedByEdge { get; }

		double WeldLength { get; }

		WeldTypeCode WeldTypeCode { get; }
	}
}
