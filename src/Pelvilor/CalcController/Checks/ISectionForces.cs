/*
 * Identifies a force record's section by a numeric id and an integer index.
 */
namespace Pelvilor.CalcController.Checks {
	public interface ISectionForces {
		double SectionId { get; set; }
		int SectionIndex { get; set; }
	}
}
