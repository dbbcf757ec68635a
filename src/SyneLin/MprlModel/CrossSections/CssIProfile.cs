/*
 * Builds an I-profile cross-section whose geometry lives in a CssISectionDimension stored in the
 * base class. Seven double properties read and write that geometry through Dimension, so the
 * profile holds no separate copy of the values. The copy constructor creates a new dimension
 * object and copies the seven values into it. DimensionSerialized round-trips the dimension as
 * JSON.
 */
using CI.DataModel;
using SyneLin.MprlModel.CrossSections.Characteristics;
using System.Runtime.Serialization;
using System.Text.Json;
using System.ComponentModel;

namespace SyneLin.MprlModel.CrossSections
{
  [DataContract]
  public class CssIProfile : MprlCrossSection
  {
    public CssIProfile()
    {
      // default
      profileGeomentry = new CssISectionDimension();
      cssCharacteristics = new MprlCssCharacteristics();

      cssType = CssType.I_Profile;
    }

    /// <summary>
    /// The new dimension object must be assigned before the values are copied, because each setter
    /// writes through Dimension. Starting from a fresh object keeps the copy from sharing geometry
    /// with the source.
    /// </summary>
    public CssIProfile(CssIProfile profile) : base(profile)
    {
      profileGeomentry = new CssISectionDimension();
      cssType = CssType.I_Profile;
      B = profile.B;
      D = profile.D;
      tf = profile.tf;
      tw = profile.tw;
      rw = profile.rw;
      tapperF = profile.tapperF;
      r1 = profile.r1;
    }

    public override IDimension Dimension { get => profileGeomentry; set => profileGeomentry = value; }

    public override IMprlCssCharacteristics Characteristics
    {
      get => cssCharacteristics;
      set => cssCharacteristics = value;
    }

    /// <summary>
    /// Each of these casts Dimension to ICssDimensionISection, so Dimension must implement it;
    /// otherwise the cast gives null and the access throws a NullReferenceException.
    /// </summary>
    public double B { get => (Dimension as ICssDimensionISection).B; set => (Dimension as ICssDimensionISection).B = value; }
    public double D { get => (Dimension as ICssDimensionISection).D; set => (Dimension as ICssDimensionISection).D = value; }
    public double tw { get => (Dimension as ICssDimensionISection).tw; set => (Dimension as ICssDimensionISection).tw = value; }
    public double tf { get => (Dimension as ICssDimensionISection).tf; set => (Dimension as ICssDimensionISection).tf = value; }
    public double rw { get => (Dimension as ICssDimensionISection).rw; set => (Dimension as ICssDimensionISection).rw = value; }
    public double r1 { get => (Dimension as ICssDimensionISection).r1; set => (Dimension as ICssDimensionISection).r1 = value; }
    public double tapperF { get => (Dimension as ICssDimensionISection).tapperF; set => (Dimension as ICssDimensionISection).tapperF = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string DimensionSerialized
    {
      get { return JsonSerializer.Serialize((Dimension as CssISectionDimension)); }
      set { Dimension = JsonSerializer.Deserialize<CssISectionDimension>(value); }
    }
  
  }

}
