/*
 * Builds a circular hollow cross-section with a default CssDimensionCircularHollow (D 60.3e-3, t
 * 3e-3), fresh characteristics and the CircularHollow type. The properties map onto base-class
 * fields, and each set of DimensionSerialized swaps in a newly deserialized dimension object.
 */
using CI.DataModel;
using System.ComponentModel;
using System.Text.Json;

namespace SyneLin.MprlModel.CrossSections
{
  public class CssCircularHollow : MprlCrossSection
  {
    public CssCircularHollow()
    {
      // default
      profileGeomentry = new CssDimensionCircularHollow();
      cssCharacteristics = new Characteristics.MprlCssCharacteristics();
      cssType = CssType.CircularHollow;
    }

    public override IDimension Dimension { get => profileGeomentry; set => profileGeomentry = value; }

    public override Characteristics.IMprlCssCharacteristics Characteristics
    {
      get => cssCharacteristics;
      set => cssCharacteristics = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string DimensionSerialized
    {
      get { return JsonSerializer.Serialize((Dimension as CssDimensionCircularHollow)); }
      set { Dimension = JsonSerializer.Deserialize<CssDimensionCircularHollow>(value); }
    }
  }
}
