/*
 * Builds a rectangular hollow cross-section. The constructor stores a default
 * CssDimensionRectangularHollow (50e-3 by 30e-3), fresh characteristics and the RectangularHollow
 * type in base-class fields. Dimension and Characteristics pass through to those fields, and
 * DimensionSerialized converts the dimension to JSON and back, setting a new object each time.
 */
using CI.DataModel;
using SyneLin.MprlModel.CrossSections.Characteristics;
using SyneLin.MprlModel.Material;
using System.ComponentModel;
using System.Text.Json;

namespace SyneLin.MprlModel.CrossSections
{
  public class CssRectangularHollow : MprlCrossSection
  {
    public CssRectangularHollow()
    {
      // default
      profileGeomentry = new CssDimensionRectangularHollow();
      cssCharacteristics = new MprlCssCharacteristics();

      cssType = CssType.RectangularHollow;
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
      get { return JsonSerializer.Serialize((Dimension as CssDimensionRectangularHollow)); }
      set { Dimension = JsonSerializer.Deserialize<CssDimensionRectangularHollow>(value); }
    }
  }

}
