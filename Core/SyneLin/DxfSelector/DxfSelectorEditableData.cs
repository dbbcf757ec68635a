namespace SyneLin.DxfSelector
{
  /// <summary>
  /// The part of a DXF drawing the selector offers for editing.
  /// </summary>
  public class DxfSelectorEditableData
  {
  }
}
