/*
 * Builds a channel cross-section. The constructor puts a default CssDimensionChannel, fresh
 * characteristics and the Channel type into base-class fields, and the properties expose them.
 * DimensionSerialized turns the dimension into JSON and back; setting it replaces the Dimension
 * object rather than editing the existing one.
 */
using CI.DataModel;

using SyneLin.MprlModel.CrossSections.Characteristics;
using SyneLin.MprlModel.Material;
using System.ComponentModel;
using System.Text.Json;

namespace SyneLin.MprlModel.CrossSections
{
  public class CssChannel : MprlCrossSection
  {
    public CssChannel()
    {
      // default
      profileGeomentry = new CssDimensionChannel();
      cssCharacteristics = new MprlCssCharacteristics();
      cssType = CssType.Channel;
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
      get { return JsonSerializer.Serialize((Dimension as CssDimensionChannel)); }
      set { Dimension = JsonSerializer.Deserialize<CssDimensionChannel>(value); }
    }
  }
}
