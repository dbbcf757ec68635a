/*
 * Chooses the report depth for a reinforced section, from none to detailed.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum ActualReportType
    {
        NoReport,
        Brief,
        Standard,
        Detailed
    }
}
