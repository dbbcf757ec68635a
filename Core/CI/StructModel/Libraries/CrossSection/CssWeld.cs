using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection.Weld
{
  /// <summary>
  /// The weld a welded section is made with: its material, kind and size.
  /// </summary>
  public class CssWeld
  {
    public CssWeld(IMaterial material, SyneLin.Connections.Data.WeldTypeCode weldType, double size)
    {
      Material = material;
      WeldType = weldType;
      Size = size;
    }

    public IMaterial Material { get; }

    public SyneLin.Connections.Data.WeldTypeCode WeldType { get; }

    public double Size { get; }
  }
}
