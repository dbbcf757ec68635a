/*
 * Plain settable report record for a member, holding three strings and one double, with no logic.
 */
namespace PrideZa.Models.Connection.Report;

public class MemberSupportsAndForcesInfo
{
    public string Name { get; set; }
    public string SupportType { get; set; }
    public string ForcesPositionType { get; set; }
    public double ForcesPosition { get; set; }
}
