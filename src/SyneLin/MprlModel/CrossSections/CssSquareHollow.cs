/*
 * Builds a square hollow cross-section that holds a default CssDimensionSquareHollow, fresh
 * characteristics and the SquareHollow type in base-class fields. Dimension and Characteristics
 * pass straight through to them.
 */
using CI.DataModel;
using SyneLin.MprlModel.CrossSections.Characteristics;
using SyneLin.MprlModel.Material;
using System.ComponentModel;
using System.Text.Json;

namespace SyneLin.MprlModel.CrossSections
{
  public class CssSquareHollow : MprlCrossSection
  {
    public CssSquareHollow()
    {
      // default
      profileGeomentry = new CssDimensionSquareHollow();
      cssCharacteristics = new MprlCssCharacteristics();

      cssType = CssType.SquareHollow;
    }

    public override IDimension Dimension { get => profileGeomentry; set => profileGeomentry = value; }

    public override IMprlCssCharacteristics Characteristics
    {
      get => cssCharacteristics;
      set => cssCharacteristics = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string DimensionSerialized
    {
      // Produces JSON for the dimension only when it is a CssDimensionSquareHollow; the setter
      // installs a newly deserialized object.
      get { return JsonSerializer.Serialize((Dimension as CssDimensionSquareHollow)); }
      set { Dimension = JsonSerializer.Deserialize<CssDimensionSquareHollow>(value); }
    }
  }
}
