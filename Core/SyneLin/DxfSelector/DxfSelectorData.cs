namespace SyneLin.DxfSelector
{
  /// <summary>
  /// The drawing the DXF selector read.
  /// </summary>
  public class DxfSelectorData
  {
  }
}
