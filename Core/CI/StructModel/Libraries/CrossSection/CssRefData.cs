using System;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A reference of a cross-section to a library (Mprl) element by its table and name, or to a
  /// user's custom section by its id.
  /// </summary>
  public abstract record CssRefData : ICssRefData
  {
    public sealed record Mprl(Guid TableId, string ElementName) : CssRefData;

    public sealed record Custom(Guid Id, bool IsGeneralCss) : CssRefData;
  }
}
