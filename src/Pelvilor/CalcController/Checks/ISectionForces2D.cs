/*
 * Read-only 2D force values added to the shared section identity of ISectionForces.
 */
namespace Pelvilor.CalcController.Checks {
	public interface ISectionForces2D : ISectionForces {
		double M { get; }
		double N { get; }
		double P { get; }
		double V { get; }
	}
}
