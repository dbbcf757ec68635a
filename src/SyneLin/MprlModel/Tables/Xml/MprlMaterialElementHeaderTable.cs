/*
 * Header table for materials that records the material kind and design code of its headers,
 * starting as all types and no code.
 */
using CI;

namespace SyneLin.MprlModel.Tables.Xml
{
  public class MprlMaterialElementHeaderTable : MprlElementHeaderTableBase
  {
    MaterialType materialType;
    CountryCode countryCode;

    public MprlMaterialElementHeaderTable()
    {
      this.materialType = MaterialType.mtAll;
      // With both defaults in place, passing this pair to the factory's material method returns
      // null, because the all-types value has no case there.
      this.countryCode = CountryCode.None; ;
    }

    public MaterialType MaterialType
    {
      get
      {
        return materialType;
      }
      set
      {
        materialType = value;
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
