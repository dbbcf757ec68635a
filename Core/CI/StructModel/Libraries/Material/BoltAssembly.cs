using System;
using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// A bolt assembly of the model: its bolt's diameter (metres) and material, the library assembly
  /// it is made of and the grip (metres) its bolt is chosen for.
  /// </summary>
  public class BoltAssembly : ModelItem, IBoltAssembly
  {
    public int ID
    {
      get => Id;
      set => Id = value;
    }

    public double Diameter { get; set; }

    public Guid MatUUID { get; set; }

    /// <summary>The Id of the stored record the assembly was made from.</summary>
    public int BoltAssemblyMatId { get; set; }

    public string BoltAssemblyName { get; set; }

    public double Grip { get; set; }

    /// <summary>The material of its bolt grade.</summary>
    public IMaterial Material { get; set; }
  }
}
