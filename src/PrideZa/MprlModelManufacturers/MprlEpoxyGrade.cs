/*
 * Declares no members of its own and inherits all its data from MprlElementData.
 */
namespace PrideZa.MprlModelManufacturers;

using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;

public class MprlEpoxyGrade : MprlElementData
{
}
