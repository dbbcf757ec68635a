/*
 * Records which cross-section kind a header table holds; it stays the all-types value until set.
 */
namespace SyneLin.MprlModel.Tables.Xml
{
  public class MprlCssElementHeaderTable : MprlElementHeaderTableBase
  {
    private CssType crossSectionType;

    public MprlCssElementHeaderTable()
    {
      this.crossSectionType = CssType.cstAll;
    }

    public CssType CrossSectionType
    {
      get
      {
        return crossSectionType;
      }
      set
      {
        crossSectionType = value;
      }
    }
  }
}
