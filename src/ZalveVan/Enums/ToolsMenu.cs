/*
 * Defines four named options valued 0 to 3; reordering the members changes those values.
 */
namespace ZalveVan.Enums;

internal enum ToolsMenu
{
    Settings,
    CalcSettings,
    ProjectNote,
    CombinationSettings
}
