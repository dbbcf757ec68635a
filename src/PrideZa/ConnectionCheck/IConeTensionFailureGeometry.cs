/*
 * Twelve settable doubles describing cone tension failure geometry, with no behaviour of their
 * own; several come in x and y pairs.
 */
namespace PrideZa.ConnectionCheck
{
	public interface IConeTensionFailureGeometry
	{
		double Anc { get; set; }

		double Ft { get; set; }

		double Heff { get; set; }

		double HeffReduction { get; set; }

		double CaMax { get; set; }

		double CaMin { get; set; }

		double eNx { get; set; }

		double eNy { get; set; }

		double cX { get; set; }

		double cY { get; set; }

		double SxAnc { get; set; }

		double SyAnc { get; set; }
	}
}
