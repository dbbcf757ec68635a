namespace SyneLin.DxfSelector
{
  /// <summary>
  /// The setup of the DXF selector.
  /// </summary>
  public class DxfSelectorSetup
  {
  }
}
