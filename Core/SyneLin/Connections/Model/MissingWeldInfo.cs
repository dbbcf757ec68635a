using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// An edge pair of two plates that meet with no weld: the plates, the indices of their edges
  /// that meet and the kind of weld they want.
  /// </summary>
  public class MissingWeldInfo
  {
    public IPlate Plate1 { get; set; }

    public int Index1 { get; set; }

    public IPlate Plate2 { get; set; }

    public int Index2 { get; set; }

    public WeldTypeCode WeldType { get; set; }
  }
}
