/*
 * Lists the catalog sections, with None as the zero default.
 */
namespace PrideZa.MprlModelManufacturers.Interfaces;

public enum TableType
{
    None = 0,
    Anchors = 1,
    AnchorGrades = 2,
    EpoxyGrades = 3
}
