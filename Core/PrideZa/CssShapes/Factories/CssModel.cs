using PrideZa.CssData.Data;

namespace PrideZa.CssShapes.Factories
{
  /// <summary>
  /// A cross-section as the section editors show it: its record and the name it goes by.
  /// </summary>
  public class CssModel
  {
    public CssModel(CssInfo info, string name)
    {
      Info = info;
      Name = name;
    }

    public CssInfo Info { get; }

    public string Name { get; }
  }
}
