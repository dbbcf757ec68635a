/*
 * Two export choices: by extreme values or by a user value.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum NormalForceDiagramMMExportType
    {
        ByExtreme,
        UserValue
    }
}
