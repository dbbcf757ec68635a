/*
 * Tab command kinds: save variants, file opened, options, notes, combinations.
 */
namespace Pelvilor.Common.Events
{
    public enum TabEvents
    {
        Save,
        SaveAs,
        SaveToProject,
        FileOpened,
        CalculationOptions,
        ProjectNote,
        CombinationSettings
    }
}
