/*
 * Header table for fasteners that records the fastener kind and country code of its headers; the
 * kind starts as the all-types value.
 */
using CI;

namespace SyneLin.MprlModel.Tables.Xml
{
  public class MprlFastenerElementHeaderTable : MprlElementHeaderTableBase
  {
    FastenerType fastenerType;
    /// <summary>
    /// Not set in the constructor, so it starts as the enum's zero value.
    /// </summary>
    CountryCode countryCode;

    public MprlFastenerElementHeaderTable()
    {
      this.fastenerType = FastenerType.mftAll;
    }

    public FastenerType FastenerType
    {
      get
      {
        return fastenerType;
      }
      set
      {
        fastenerType = value;
      }
    }

    public CountryCode CountryCode
    {
      get
      {
          return countryCode;
      }
      set
      {
          countryCode = value;
      }
    }
  }
}
