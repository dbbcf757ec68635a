/*
 * Holds a cutting plate, the identifier of the object it modifies, and a weld flag.
 */
using SyneLin.OpenModel.Connection;

namespace PrideZa.OpenModelLink
{
  internal class CutBeamByBeamDescriptor
  {
    internal PlateData CuttingObject { get; set; }
    internal string ModifiedObject { get; set; }
    internal bool IsWeld { get; set; }
  }
}
