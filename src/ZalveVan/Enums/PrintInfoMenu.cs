/*
 * Defines two named options, with User as 0 and ProjectInfo as 1.
 */
namespace ZalveVan.Enums;

internal enum PrintInfoMenu
{
    User,
    ProjectInfo
}
