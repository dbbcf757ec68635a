using SyneLin.WsLibCssService;

namespace SyneLin.WsLibCssClient
{
  /// <summary>
  /// Which kinds of cross-section the type navigator offers: those of a material (GENERAL: any), only
  /// the simple ones, or also the composite and the general ones.
  /// </summary>
  public class CssTypeFilter
  {
    public MaterialType MaterialFilter { get; set; }

    public bool OnlySimpleCss { get; set; }

    public bool CompositeCss { get; set; }

    /// <summary>Whether the general (designed) sections are offered.</summary>
    public bool DRDesignCss { get; set; }
  }
}
