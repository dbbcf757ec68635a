/*
 * Plain settable report record for one beam, holding two strings and six doubles, with no logic.
 */
namespace PrideZa.Models.Connection.Report;

public class BeamInfo
{
	public string Name { get; set; }
	public string CssName { get; set; }
	public double Alpha { get; set; }
	public double Beta { get; set; }
	public double Rx { get; set; }
	public double ExX { get; set; }
	public double ExY { get; set; }
	public double ExZ { get; set; }
}
