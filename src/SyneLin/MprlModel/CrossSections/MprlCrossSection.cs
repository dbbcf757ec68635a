/*
 * Holds the shared state of a cross-section (characteristics, profile dimension, section type and
 * fabrication type) and exposes it through data-contract properties. The known-type attributes let
 * the data-contract serializer handle those concrete types when they sit behind the
 * interface-typed members. A string property carries the characteristics as JSON, and
 * GetShallowCopy clones the object while giving the clone its own copies of the characteristics
 * and dimension.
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
  /// <summary>
  /// <para>Base class for cross-section.</para>
  /// </summary>
  [DataContract]
  [KnownType(typeof(MprlCssCharacteristics))]
  [KnownType(typeof(CssDimensionAngle))]
  [KnownType(typeof(CssIProfile))]
  public abstract class MprlCrossSection : MprlElement, IMprlCrossSection, ICopyable
  {
    #region Private fields
    /// <summary>
    /// Derived classes may write these fields directly. For cssType that is the only way in,
    /// because CrossSectionType has a private setter.
    /// </summary>
    protected IMprlCssCharacteristics cssCharacteristics;
    protected IDimension profileGeomentry;
    protected CssType cssType;
    protected FabricationType fabricationType;

    #endregion
    /// <summary>
    /// <para>Constructor.</para>
    /// </summary>
    public MprlCrossSection()
    {
      // Characteristics and Dimension stay null here, and GetShallowCopy dereferences both, so
      // they must be set before copying.
      fabricationType = FabricationType.Rolled;
    }

    /// <summary>
    /// <para>Constructor.</para>
    /// </summary>
    public MprlCrossSection(MprlCrossSection css)
    {
      // Assigns the source's characteristics reference, so both cross-sections point at the same
      // characteristics object.
      cssCharacteristics = css.Characteristics;
      Name = css.Name;
      fabricationType = css.Fabrication;
    }

    /// <summary>
    /// <para>Cross-section characteristics.</para>
    /// </summary>
    [DataMember]
    public virtual IMprlCssCharacteristics Characteristics
    {
      get => cssCharacteristics;
      set => cssCharacteristics = value;
    }

    [DataMember]
    public virtual IDimension Dimension
    {
      get => profileGeomentry;
      set => profileGeomentry = value;
    }

    /// <summary>
    /// Always deserializes to MprlCssCharacteristics, whatever implementation was there before.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string CharacteristicsSerialized
    {
      get { return JsonSerializer.Serialize(Characteristics); }
      // A null or invalid JSON string makes JsonSerializer throw, and the current characteristics
      // stay unchanged.
      set { Characteristics = JsonSerializer.Deserialize<MprlCssCharacteristics>(value); }
    }

    /// <summary>
    /// <para>Cross section type</para>
    /// </summary>
    [DataMember]
    public CssType CrossSectionType
    {
      get { return cssType; }
      private set { cssType = value; }
    }

    [DataMember]
    public FabricationType Fabrication
    {
      get { return fabricationType; }
      set 
      { 
        fabricationType = value;
      }
    }
    #region ICopyable Members

    /// <summary>
    /// Copy interface
    /// </summary>
    /// <returns>Returns a ShallowCopy of the class</returns>
    public object GetShallowCopy()
    {
      SyneLin.MprlModel.CrossSections.MprlCrossSection css =
         this.MemberwiseClone() as SyneLin.MprlModel.CrossSections.MprlCrossSection;
      css.Name = this.Name;
      // Replacing the members that MemberwiseClone copied keeps the clone from sharing these two
      // objects with the original.
      css.Characteristics = Characteristics.GetShallowCopy() as IMprlCssCharacteristics;
      css.Dimension = Dimension.GetShallowCopy() as IDimension;
      return css;
    }
    #endregion

  }
}
