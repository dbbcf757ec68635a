using CI.DataModel;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A cross-section: its characteristics and the components it is made of.
  /// </summary>
  public interface ICrossSection : IModelItem
  {
    ICssCharacteristics CssCharact { get; set; }

    ICssComponents Components { get; }

    /// <summary>The section's extent in its plane; a section given without a shape has none.</summary>
    System.Windows.Rect Bounds => System.Windows.Rect.Empty;
  }
}
