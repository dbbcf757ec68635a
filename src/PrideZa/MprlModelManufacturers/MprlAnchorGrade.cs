/*
 * Adds two double properties, FYb and FUb, to the inherited element data.
 */
using SyneLin.MprlModel.DataContract;

namespace PrideZa.MprlModelManufacturers;

public class MprlAnchorGrade : MprlElementData
{
    public double FYb { get; set; }

    public double FUb { get; set; }
}
