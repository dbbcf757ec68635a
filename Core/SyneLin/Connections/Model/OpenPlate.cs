using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A model's plate as the checks take it.
  /// </summary>
  public class OpenPlate : IOpenPlate
  {
    public OpenPlate(IPlate plate)
    {
      Plate = plate;
    }

    public IPlate Plate { get; }

    public int UniqueId => Plate.UniqueId;

    public string Name => Plate.Name;

    public double Thickness => Plate.Thickness;

    public IMaterial Material => Plate.Material;

    public IList<IOpenWeld> MyWelds => Plate.Welds.Select(w => w.ToOpenWeld()).ToList();

    public IRegion3D Geometry => Plate.Geometry;

    public IMatrix44 LCS => Plate.LCS;
  }
}
