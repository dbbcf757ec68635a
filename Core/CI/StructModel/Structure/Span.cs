using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Structure
{
  public class Span : ISpan
  {
    public string Name { get; set; }

    public double AbsoluteStart { get; set; }

    public double AbsoluteEnd { get; set; }

    public ICrossSection CrossSection { get; set; }

    public ICrossSection CrossSectionEnd { get; set; }
  }
}
