/*
 * Builds a solid circular bar cross-section holding a default CssDimensionCircularBar, whose
 * diameter starts at 60e-3, plus fresh characteristics and the CircularBar type. Dimension and
 * Characteristics map onto base-class fields.
 */
using System.ComponentModel;
using System.Text.Json;

namespace SyneLin.MprlModel.CrossSections
{
  public class CssCircularBar : MprlCrossSection
  {
    public CssCircularBar()
    {
      // default
      profileGeomentry = new CssDimensionCircularBar();
      cssCharacteristics = new Characteristics.MprlCssCharacteristics();

      cssType = CssType.CircularBar;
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
      // If Dimension holds some other dimension type, the cast yields null and null is what gets
      // serialized.
      get { return JsonSerializer.Serialize((Dimension as CssDimensionCircularBar)); }
      set { Dimension = JsonSerializer.Deserialize<CssDimensionCircularBar>(value); }
    }
  }
}
