using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A group of plates (a member's own, the stiffeners on it, those it is supported by).
  /// </summary>
  public class PlateGroup
  {
    private readonly List<IPlate> plates;

    public PlateGroup(IEnumerable<IPlate> plates)
    {
      this.plates = plates.ToList();
    }

    public ICollection<IPlate> GetPlates() => plates;

    public ICollection<IPlate> GetSupportingPlates() => plates;
  }
}
