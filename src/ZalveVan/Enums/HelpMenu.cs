/*
 * Defines four named options whose implicit integer values run 0 to 3 in declaration order.
 */
namespace ZalveVan.Enums;

internal enum HelpMenu
{
    ViewHelp,
    Licence,
    About,
    CurrentVersion
}
