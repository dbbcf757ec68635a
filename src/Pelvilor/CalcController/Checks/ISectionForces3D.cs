/*
 * Read-only 3D force values, in y and z suffixed pairs plus Nx, added to the shared section
 * identity of ISectionForces.
 */
namespace Pelvilor.CalcController.Checks {
	public interface ISectionForces3D : ISectionForces {
		double My { get; }
		double Mz { get; }
		double Nx { get; }
		double Py { get; }
		double Pz { get; }
		double Vy { get; }
		double Vz { get; }
		double Wy { get; }
		double Wz { get; }
	}
}
