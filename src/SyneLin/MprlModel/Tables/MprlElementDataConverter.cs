/*
 * Rebuilds a weld material element from a flat MprlElementData record, whose properties are
 * PropertyDescriptor entries matched by the name MprlRegistry gives each interface property. The
 * country code entry is read first. It chooses which concrete weld material type is created and
 * which extra code-specific properties must be present. The shared material constants, name and
 * identifiers are then filled in on that same object. A missing entry makes the conversion return
 * null rather than a partly filled material, and values are unboxed straight to double, bool or
 * int, so each stored value must already have that exact runtime type.
 */
using System;
using System.Linq;
using CI;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Material;
using SyneLin.MprlModel.Material.AISC;
using SyneLin.MprlModel.Material.AS;
using SyneLin.MprlModel.Material.CHN;
using SyneLin.MprlModel.Material.CISC;
using SyneLin.MprlModel.Material.ECEN;
using SyneLin.MprlModel.Material.HKG;
using SyneLin.MprlModel.Material.IS;
using SyneLin.MprlModel.Material.RUS;
using SyneLin.MprlModel.Mat.Concrete;
using SyneLin.MprlModel.Mat.Weld;

namespace SyneLin.MprlModel.Tables;

public partial class MprlElementDataConverter
{
     /// <summary>
     /// Returns null when the record lacks the country code, names a code with no case below, or
     /// lacks any property the chosen type or the shared block needs. Example: a gbEN record with
     /// Fu, UseBetaWMod, BetaW and BetaWMod but no Poisson gets through the switch and still yields
     /// null at the shared check.
     /// </summary>
     private static IMprlElement ConvertMaterialWeld(MprlElementData source)
     {
          // Every lookup compares descriptor names with the registry name for an interface and
          // member, so a record stored under other names finds nothing; if a name repeats,
          // FirstOrDefault takes the first match.
          PropertyDescriptor countryCode = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlMaterial), nameof(IMprlMaterial.CountryCode)));
          if (countryCode == null)
          {
               // Without a country code there is no way to pick the concrete type, so nothing is
               // built.
               return null;
          }

          // Stays null for any country value that has no case in the switch, and that null carries
          // through to the final return.
          IMprlElement mprlMaterial = null;
          // The value is read as a string; a non-string value becomes null and Enum.Parse then
          // throws, as it also does for a string that names no CountryCode member, since this
          // overload is case-sensitive.
          CountryCode country = (CountryCode)Enum.Parse(typeof(CountryCode), countryCode.Value as string);

          switch (country)
          {
               // gbEN is the only case that also needs the two beta factors and the flag choosing
               // between them; all four must be present.
               case CountryCode.gbEN:
               {
                    IMprlWeldingMaterialECEN material = new MprlWeldingMaterialECEN();
                    PropertyDescriptor fu = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterial), nameof(IMprlWeldingMaterial.Fu)));
                    PropertyDescriptor useBetaWMod = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterialECEN), nameof(IMprlWeldingMaterialECEN.UseBetaWMod)));
                    PropertyDescriptor betaW = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterialECEN), nameof(IMprlWeldingMaterialECEN.BetaW)));
                    PropertyDescriptor betaWMod = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterialECEN), nameof(IMprlWeldingMaterialECEN.BetaWMod)));

                    // Checked before any assignment so that an incomplete record gives null
                    // instead of a half-set material.
                    if (fu == null || useBetaWMod == null || betaW == null || betaWMod == null)
                    {
                         return null;
                    }

                    // These are unboxing casts: a value boxed as another numeric type, such as
                    // float or int, throws InvalidCastException rather than being converted.
                    material.Fu = (double)fu.Value;
                    material.UseBetaWMod = (bool)useBetaWMod.Value;
                    material.BetaW = (double)betaW.Value;
                    material.BetaWMod = (double)betaWMod.Value;

                    mprlMaterial = material;
                    break;
               }
               // usAISC, czCSN, auAS and inIS each need only Fu beyond the shared properties; they
               // differ only in the concrete class created.
               case CountryCode.usAISC:
               {
                    IMprlWeldingMaterialAISC material = new MprlWeldingMaterialAISC();
                    PropertyDescriptor fu = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterial), nameof(IMprlWeldingMaterial.Fu)));

                    if (fu == null)
                    {
                         return null;
                    }

                    material.Fu = (double)fu.Value;
                    mprlMaterial = material;
                    break;
               }
               case CountryCode.czCSN:
               {
                    IMprlWeldingMaterialCISC material = new MprlWeldingMaterialCISC();
                    PropertyDescriptor fu = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterial), nameof(IMprlWeldingMaterial.Fu)));

                    if (fu == null)
                    {
                         return null;
                    }

                    material.Fu = (double)fu.Value;
                    mprlMaterial = material;
                    break;
               }
               case CountryCode.auAS:
               {
                    IMprlWeldingMaterialAS material = new MprlWeldingMaterialAS();
                    PropertyDescriptor fu = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterial), nameof(IMprlWeldingMaterial.Fu)));

                    if (fu == null)
                    {
                         return null;
                    }

                    material.Fu = (double)fu.Value;
                    mprlMaterial = material;
                    break;
               }
               // ruSNIP additionally needs the flat position flag and the welding type.
               case CountryCode.ruSNIP:
               {
                    IMprlWeldingMaterialRUS material = new MprlWeldingMaterialRUS();
                    PropertyDescriptor fu = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterial), nameof(IMprlWeldingMaterial.Fu)));
                    PropertyDescriptor flatPosition = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterialRUS), nameof(IMprlWeldingMaterialRUS.FlatPosition)));
                    PropertyDescriptor weldingType = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterialRUS), nameof(IMprlWeldingMaterialRUS.WeldingType)));

                    if (fu == null || flatPosition == null || weldingType == null)
                    {
                         return null;
                    }

                    material.Fu = (double)fu.Value;
                    material.FlatPosition = (bool)flatPosition.Value;
                    // The welding type must be boxed as an int, which is then cast to the enum; an
                    // int that names no WeldingTypeSNIP member is still accepted as is.
                    material.WeldingType = (WeldingTypeSNIP)(int)weldingType.Value;

                    mprlMaterial = material;
                    break;
               }
               // cnGB additionally needs the load type, stored and converted the same way as a
               // boxed int.
               case CountryCode.cnGB:
               {
                    IMprlWeldingMaterialCHN material = new MprlWeldingMaterialCHN();
                    PropertyDescriptor fu = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterial), nameof(IMprlWeldingMaterial.Fu)));
                    PropertyDescriptor loading = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterialCHN), nameof(IMprlWeldingMaterialCHN.Loading)));

                    if (fu == null || loading == null)
                    {
                         return null;
                    }

                    material.Fu = (double)fu.Value;
                    material.Loading = (WeldLoadTypeCHN)(int)loading.Value;

                    mprlMaterial = material;
                    break;
               }
               case CountryCode.inIS:
               {
                    IMprlWeldingMaterialIS material = new MprlWeldingMaterialIS();
                    PropertyDescriptor fu = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterial), nameof(IMprlWeldingMaterial.Fu)));

                    if (fu == null)
                    {
                         return null;
                    }

                    material.Fu = (double)fu.Value;

                    mprlMaterial = material;
                    break;
               }
               // hkBS additionally needs the EcenElectrode flag, unboxed as a bool.
               case CountryCode.hkBS:
               {
                    IMprlWeldingMaterialHKG material = new MprlWeldingMaterialHKG();
                    PropertyDescriptor fu = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterial), nameof(IMprlWeldingMaterial.Fu)));
                    PropertyDescriptor ecEN = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlWeldingMaterialHKG), nameof(IMprlWeldingMaterialHKG.EcenElectrode)));

                    if (fu == null || ecEN == null)
                    {
                         return null;
                    }

                    material.Fu = (double)fu.Value;
                    material.EcenElectrode = (bool)ecEN.Value;

                    mprlMaterial = material;
                    break;
               }
          }

          // Runs for every concrete type chosen by the switch; a country without a case skips it
          // and the method returns null.
          if (mprlMaterial != null)
          {
               // Same object as mprlMaterial, viewed through IMprlMaterial to reach the shared
               // constants.
               IMprlMaterial mat = mprlMaterial as IMprlMaterial;

               PropertyDescriptor e = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlMaterial), nameof(IMprlMaterial.E)));
               PropertyDescriptor g = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlMaterial), nameof(IMprlMaterial.G)));
               PropertyDescriptor poisson = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlMaterial), nameof(IMprlMaterial.Poisson)));
               PropertyDescriptor specificHeat = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlMaterial), nameof(IMprlMaterial.SpecificHeat)));
               PropertyDescriptor thermalConductivity = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlMaterial), nameof(IMprlMaterial.ThermalConductivity)));
               PropertyDescriptor thermalExpansion = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlMaterial), nameof(IMprlMaterial.ThermalExpansion)));
               PropertyDescriptor unitMass = source.Data.FirstOrDefault(x => x.Name == MprlRegistry.PropertyName(typeof(IMprlMaterial), nameof(IMprlMaterial.UnitMass)));

               // All seven shared constants are required; lacking any one discards the
               // code-specific object already built above.
               if (e == null || g == null || poisson == null || specificHeat == null || thermalConductivity == null || thermalExpansion == null || unitMass == null)
               {
                    return null;
               }

               mprlMaterial.Name = source.Name;
               // Takes the parsed enum rather than the raw string, so the stored code is always a
               // defined CountryCode member.
               mat.CountryCode = country;
               mat.E = (double)e.Value;
               mat.G = (double)g.Value;
               mat.Poisson = (double)poisson.Value;
               mat.SpecificHeat = (double)specificHeat.Value;
               mat.ThermalConductivity = (double)thermalConductivity.Value;
               mat.ThermalExpansion = (double)thermalExpansion.Value;
               mat.UnitMass = (double)unitMass.Value;
               // An empty id in the record is replaced with a fresh GUID, so the element always
               // ends up with a non-empty id; a non-empty id is carried over unchanged.
               mprlMaterial.UniqueElementId = source.UniqueElementId == Guid.Empty ? Guid.NewGuid() : source.UniqueElementId;
               mprlMaterial.DatabaseTableUniqueId = source.DatabaseTableUniqueId;
          }

          return mprlMaterial;
     }
}
