using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.Helpers
{
  /// <summary>
  /// A library bolt assembly, which gives a model assembly its bolt.
  /// </summary>
  public class BoltAssemblyMature
  {
    public BoltAssemblyMature(string name)
    {
      Name = name;
    }

    public string Name { get; }

    /// <summary>
    /// Makes the assembly this library assembly's, its bolt chosen for the grip: the least of the
    /// standard grips that is not below it (the grip itself when no standard one is, or none is
    /// given); no grip keeps the assembly's.
    /// </summary>
    public void AddBolt(BoltAssembly assembly, double? grip, IList<double> standardGrips)
    {
      assembly.BoltAssemblyName = Name;
      if (grip.HasValue)
      {
        assembly.Grip = (standardGrips ?? new List<double>()).Where(g => g >= grip.Value).DefaultIfEmpty(grip.Value).Min();
      }
    }
  }
}
