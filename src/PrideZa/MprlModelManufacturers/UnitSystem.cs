/*
 * Chooses metric or imperial units, with Metric as the zero default.
 */
namespace PrideZa.MprlModelManufacturers;

public enum UnitSystem
{
    Metric = 0,
    Imperial = 1
}
