using CI.DataModel;
using System.Runtime.Serialization;

namespace SyneLin.MprlModel.Fasteners
{
  /// <summary>
  /// <para>Base class for fasteners.</para>
  /// </summary>
  [DataContract]
  public abstract class MprlFastener : MprlElement, IMprlFastener, ICopyable
  {
    private FastenerType typeOfFastener;
    private CI.CountryCode countryCode;

    /// <summary>
    /// <para>Material Type</para>
    /// </summary>
    [DataMember]
    public FastenerType TypeOfFastener
    {
      get { return typeOfFastener; }
      set { typeOfFastener = value; }
    }
    /// <summary>
    /// Country material code
    /// </summary>
    [DataMember]
    public CI.CountryCode CountryCode
    {
      get { return countryCode; }
      set { countryCode = value; }
    }
    #region ICopyable Members

    /// <summary>
    /// Copy interface
    /// </summary>
    /// <returns>Returns a ShallowCopy of the class</returns>
    public object GetShallowCopy()
    {
      // MemberwiseClone keeps the runtime subclass, so the copy is still a Bolt, Nut and so on.
      // The cast is for the interface only.
      return MemberwiseClone() as MprlFastener;
    }
    #endregion
  }
}
