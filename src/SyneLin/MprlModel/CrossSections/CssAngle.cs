/*
 * Builds an angle cross-section. The constructor fills the base-class fields with a default
 * CssDimensionAngle, fresh characteristics and the Angle type. Dimension and Characteristics pass
 * straight through to those fields, and DimensionSerialized round-trips the dimension as JSON.
 */
using CI.DataModel;
using CI.StructModel.Libraries.CrossSection;
using SyneLin.MprlModel.CrossSections.Characteristics;
using SyneLin.MprlModel.Material;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json;

namespace SyneLin.MprlModel.CrossSections
{
  [DataContract]
  public class CssAngle : MprlCrossSection
  {
    public CssAngle()
    {
      profileGeomentry = new CssDimensionAngle();
      // default
      cssCharacteristics = new MprlCssCharacteristics();
      cssType = CssType.Angle;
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
      get { return JsonSerializer.Serialize((Dimension as CssDimensionAngle)); }
      // Deserializing builds a new object through the parameterless constructor, so a property
      // missing from the JSON keeps its constructor default.
      set { Dimension = JsonSerializer.Deserialize<CssDimensionAngle>(value); }
    }
  }
}
