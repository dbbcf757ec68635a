/*
 * Rebuilds a concrete material element from a flat list of name/value entries whose names have the
 * form "InterfaceName.PropertyName". The method first reads the country code, then builds the
 * concrete type for that code and copies that code's own properties. It then copies the material
 * properties that every code shares, and finally the name and identifiers. Any missing required
 * entry makes the whole conversion return null, so the caller gets either a fully populated
 * element or nothing. A country code with no matching case also returns null.
 */
using System;
using System.Linq;
using CI;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Material;
using SyneLin.MprlModel.Material.AS;
using SyneLin.MprlModel.Material.IS;
using SyneLin.MprlModel.Mat.Concrete;

namespace SyneLin.MprlModel.Tables;

/// <summary>
/// Converter for MPRL elements
/// </summary>
public partial class MprlElementDataConverter
{
  /// <summary>
  /// Converts MPRL element 
  /// </summary>
  private static IMprlElement ConvertMaterialConcrete(MprlElementData source)
  {
    // The key is built from nameof, giving "IMprlMaterial.CountryCode". Renaming the interface or
    // property therefore changes the key that must appear in the stored data. FirstOrDefault takes
    // the first match, so if the name appears twice the later entry is ignored.
    var countryCodePd = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterial)}.{nameof(IMprlMaterial.CountryCode)}");
    // Without a country code the concrete type cannot be chosen, so the entry is not treated as
    // concrete material at all.
    if (countryCodePd == null)
    {
      return null;
    }

    // This stays null unless one of the switch cases below completes. A code with no case
    // therefore falls through and returns null.
    IMprlElement matConcrete = null;
    // The stored value is expected to be the enum member name as a string, for example "CEN"
    // becomes CountryCode.CEN. Enum.Parse is case-sensitive here and throws, rather than returning
    // null, for a null or unknown name.
    CountryCode countryCode = (CountryCode)Enum.Parse(typeof(CountryCode), countryCodePd.Value as string);
    // Each case creates its own concrete type and reads a different set of keys, each prefixed
    // with that type's interface name. Each case returns null as soon as a required key is
    // missing.
    switch (countryCode)
    {
      // The CEN case reads twenty keys, all of them required. The numeric ones are cast straight
      // to double, which expects each Value to hold a boxed double, and the last three are cast to
      // bool.
      case CountryCode.CEN:
        IMprlMatConcreteECEN matConcreteCEN = new MprlMaterialConcreteECEN();
        // Every lookup scans source.Data again, so reading n keys from m entries costs about n·m
        // comparisons.
        var en_fck = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Fck)}");
        var en_ecm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Ecm)}");
        var en_epsc1 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Epsc1)}");
        var en_epsc2 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Epsc2)}");
        var en_epsc3 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Epsc3)}");
        var en_epscu1 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Epscu1)}");
        var en_epscu2 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Epscu2)}");
        var en_epscu3 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Epscu3)}");
        var en_fctm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Fctm)}");
        var en_fctk05 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Fctk_0_05)}");
        var en_fctk95 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Fctk_0_95)}");
        var en_nf = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.NFactor)}");
        var en_fcm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.Fcm)}");
        var en_dg = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.StoneDiameter)}");
        var en_cem = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.CementClass)}");
        var en_ag = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.AggregateType)}");
        var en_digr = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.DiagramType)}");
        var en_cnc = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.PlainConcreteDiagram)}");
        var en_sfm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.SilicaFume)}");
        var en_cdv = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteECEN)}.{nameof(IMprlMatConcreteECEN.CalculateDependentValues)}");

        // All lookups are checked before any property is assigned. A single missing entry discards
        // the new object and returns null, never a half-filled element.
        if (en_fck == null || en_ecm == null || en_epsc1 == null || en_epsc2 == null || en_epsc3 == null || en_epscu1 == null || en_epscu2 == null || en_epscu3 == null || en_fctm == null ||
            en_fctk05 == null || en_fctk95 == null || en_nf == null || en_fcm == null || en_dg == null || en_cem == null || en_ag == null || en_digr == null || en_cnc == null || en_sfm == null ||
            en_cdv == null)
        {
          return null;
        }

        // These assignments run only after the null check has passed, so each .Value access is on
        // an entry that exists.
        matConcreteCEN.Fck = (double)en_fck.Value;
        matConcreteCEN.Ecm = (double)en_ecm.Value;
        matConcreteCEN.Epsc1 = (double)en_epsc1.Value;
        matConcreteCEN.Epsc2 = (double)en_epsc2.Value;
        matConcreteCEN.Epsc3 = (double)en_epsc3.Value;
        matConcreteCEN.Epscu1 = (double)en_epscu1.Value;
        matConcreteCEN.Epscu2 = (double)en_epscu2.Value;
        matConcreteCEN.Epscu3 = (double)en_epscu3.Value;
        matConcreteCEN.Fctm = (double)en_fctm.Value;
        matConcreteCEN.Fctk_0_05 = (double)en_fctk05.Value;
        matConcreteCEN.Fctk_0_95 = (double)en_fctk95.Value;
        matConcreteCEN.NFactor = (double)en_nf.Value;
        matConcreteCEN.Fcm = (double)en_fcm.Value;
        matConcreteCEN.StoneDiameter = (double)en_dg.Value;
        // Cement class, aggregate type and diagram type are stored as strings and turned into
        // enums by the helper converters. "as string" passes null to the helper when the stored
        // value is not a string.
        matConcreteCEN.CementClass = ConvertConcCementClass(en_cem.Value as string);
        matConcreteCEN.AggregateType = ConvertConcAggregateType(en_ag.Value as string);
        matConcreteCEN.DiagramType = ConvertConcDiagramType(en_digr.Value as string);
        // Entries from here down are flags, so their values are unboxed as bool, not double.
        matConcreteCEN.PlainConcreteDiagram = (bool)en_cnc.Value;
        matConcreteCEN.SilicaFume = (bool)en_sfm.Value;
        matConcreteCEN.CalculateDependentValues = (bool)en_cdv.Value;
        matConcrete = matConcreteCEN;
        break;

      // The SIA type has its own property set. It reads Epsc1d and Epsc2d in place of Epsc1 to
      // Epscu3, Nfc in place of NFactor, and adds Tck. It has no SilicaFume entry.
      case CountryCode.SIA:
        IMprlMaterialConcreteSIA matConcreteSIA = new MprlMaterialConcreteSIA();
        // The keys here use the prefix "IMprlMaterialConcreteSIA". Entries written under another
        // concrete interface's prefix will not match.
        var sia_fck = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.Fck)}");
        var sia_ecm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.Ecm)}");
        var sia_epsc1 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.Epsc1d)}");
        var sia_epsc2 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.Epsc2d)}");
        var sia_fctm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.Fctm)}");
        var sia_fctk05 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.Fctk_0_05)}");
        var sia_fctk95 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.Fctk_0_95)}");
        var sia_nf = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.Nfc)}");
        var sia_fcm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.Fcm)}");
        var sia_tck = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.Tck)}");
        var sia_dg = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.StoneDiameter)}");
        var sia_cem = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.CementClass)}");
        var sia_ag = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.AggregateType)}");
        var sia_digr = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.DiagramType)}");
        var sia_cnc = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.PlainConcreteDiagram)}");
        var sia_cdv = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteSIA)}.{nameof(IMprlMaterialConcreteSIA.CalculateDependentValues)}");

        // All sixteen SIA keys are required. If any one is absent the method returns null before
        // the new object is touched.
        if (sia_fck == null || sia_ecm == null || sia_epsc1 == null || sia_epsc2 == null || sia_fctm == null || sia_fctk05 == null || sia_fctk95 == null || sia_nf == null || sia_fcm == null ||
            sia_tck == null || sia_dg == null || sia_cem == null || sia_ag == null || sia_digr == null || sia_cnc == null || sia_cdv == null)
        {
          return null;
        }

        matConcreteSIA.Fck = (double)sia_fck.Value;
        matConcreteSIA.Ecm = (double)sia_ecm.Value;
        matConcreteSIA.Epsc1d = (double)sia_epsc1.Value;
        matConcreteSIA.Epsc2d = (double)sia_epsc2.Value;
        matConcreteSIA.Fctm = (double)sia_fctm.Value;
        matConcreteSIA.Fctk_0_05 = (double)sia_fctk05.Value;
        matConcreteSIA.Fctk_0_95 = (double)sia_fctk95.Value;
        matConcreteSIA.Nfc = (double)sia_nf.Value;
        matConcreteSIA.Fcm = (double)sia_fcm.Value;
        matConcreteSIA.Tck = (double)sia_tck.Value;
        matConcreteSIA.StoneDiameter = (double)sia_dg.Value;
        // Cement class and aggregate type go through SIA-specific converters, while the diagram
        // type on the next lines reuses the same converter as CEN and GFRP.
        matConcreteSIA.CementClass = ConvertConcCementClassSIA(sia_cem.Value as string);
        matConcreteSIA.AggregateType = ConvertConcAggregateTypeSIA(sia_ag.Value as string);
        matConcreteSIA.DiagramType = ConvertConcDiagramType(sia_digr.Value as string);
        matConcreteSIA.PlainConcreteDiagram = (bool)sia_cnc.Value;
        matConcreteSIA.CalculateDependentValues = (bool)sia_cdv.Value;
        matConcrete = matConcreteSIA;
        break;

      // The GFRP case reads the same twenty property names as CEN, but under the
      // "IMprlMatConcreteGFRP" prefix. Data stored with CEN keys does not satisfy it.
      case CountryCode.GFRP:
        IMprlMatConcreteGFRP matConcreteGFRP = new MprlMaterialConcreteGFRP();
        var gf_fck = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Fck)}");
        var gf_ecm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Ecm)}");
        var gf_epsc1 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Epsc1)}");
        var gf_epsc2 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Epsc2)}");
        var gf_epsc3 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Epsc3)}");
        var gf_epscu1 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Epscu1)}");
        var gf_epscu2 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Epscu2)}");
        var gf_epscu3 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Epscu3)}");
        var gf_fctm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Fctm)}");
        var gf_fctk05 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Fctk_0_05)}");
        var gf_fctk95 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Fctk_0_95)}");
        var gf_nf = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.NFactor)}");
        var gf_fcm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.Fcm)}");
        var gf_dg = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.StoneDiameter)}");
        var gf_cem = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.CementClass)}");
        var gf_ag = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.AggregateType)}");
        var gf_digr = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.DiagramType)}");
        var gf_cnc = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.PlainConcreteDiagram)}");
        var gf_sfm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.SilicaFume)}");
        var gf_cdv = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteGFRP)}.{nameof(IMprlMatConcreteGFRP.CalculateDependentValues)}");

        if (gf_fck == null || gf_ecm == null || gf_epsc1 == null || gf_epsc2 == null || gf_epsc3 == null || gf_epscu1 == null || gf_epscu2 == null || gf_epscu3 == null || gf_fctm == null ||
            gf_fctk05 == null || gf_fctk95 == null || gf_nf == null || gf_fcm == null || gf_dg == null || gf_cem == null || gf_ag == null || gf_digr == null || gf_cnc == null || gf_sfm == null ||
            gf_cdv == null)
        {
          return null;
        }

        matConcreteGFRP.Fck = (double)gf_fck.Value;
        matConcreteGFRP.Ecm = (double)gf_ecm.Value;
        matConcreteGFRP.Epsc1 = (double)gf_epsc1.Value;
        matConcreteGFRP.Epsc2 = (double)gf_epsc2.Value;
        matConcreteGFRP.Epsc3 = (double)gf_epsc3.Value;
        matConcreteGFRP.Epscu1 = (double)gf_epscu1.Value;
        matConcreteGFRP.Epscu2 = (double)gf_epscu2.Value;
        matConcreteGFRP.Epscu3 = (double)gf_epscu3.Value;
        matConcreteGFRP.Fctm = (double)gf_fctm.Value;
        matConcreteGFRP.Fctk_0_05 = (double)gf_fctk05.Value;
        matConcreteGFRP.Fctk_0_95 = (double)gf_fctk95.Value;
        matConcreteGFRP.NFactor = (double)gf_nf.Value;
        matConcreteGFRP.Fcm = (double)gf_fcm.Value;
        matConcreteGFRP.StoneDiameter = (double)gf_dg.Value;
        // Cement class and aggregate type use GFRP-specific converters, while the diagram type
        // shares the common converter.
        matConcreteGFRP.CementClass = ConvertConcCementClassGFRP(gf_cem.Value as string);
        matConcreteGFRP.AggregateType = ConvertConcAggregateTypeGFRP(gf_ag.Value as string);
        matConcreteGFRP.DiagramType = ConvertConcDiagramType(gf_digr.Value as string);
        matConcreteGFRP.PlainConcreteDiagram = (bool)gf_cnc.Value;
        matConcreteGFRP.SilicaFume = (bool)gf_sfm.Value;
        matConcreteGFRP.CalculateDependentValues = (bool)gf_cdv.Value;
        matConcrete = matConcreteGFRP;
        break;

      // Only Fc is required for ACI. Eps_0 is optional and is read separately below.
      case CountryCode.ACI:
        IMprlMatConcreteACI matConcreteACI = new MprlMaterialConcreteACI();
        var ac_fc = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteACI)}.{nameof(IMprlMatConcreteACI.Fc)}");
        // Fc is checked and assigned before Eps_0 is looked up, so a missing Fc returns null
        // without a second lookup.
        if (ac_fc == null)
          return null;

        matConcreteACI.Fc = (double)ac_fc.Value;
        // When Eps_0 is absent, the property keeps whatever value MprlMaterialConcreteACI gives it
        // on construction, and the conversion still succeeds.
        var ac_eps0 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMatConcreteACI)}.{nameof(IMprlMatConcreteACI.Eps_0)}");
        if (ac_eps0 != null)
          matConcreteACI.Eps_0 = (double)ac_eps0.Value;
        
        matConcrete = matConcreteACI;
        break;

      // CAN needs only Fc. Every other value on this type comes from the shared material keys read
      // after the switch.
      case CountryCode.CAN:
        IMprlMaterialConcreteCAN matConcreteCAN = new MprlMaterialConcreteCAN();
        var can_fc = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteCAN)}.{nameof(IMprlMaterialConcreteCAN.Fc)}");
        if (can_fc == null)
          return null;

        matConcreteCAN.Fc = (double)can_fc.Value;
        matConcrete = matConcreteCAN;
        break;

      // AUS requires Fc, Fcm and EpsilonCp, and returns null if any one of them is missing.
      case CountryCode.AUS:
        IMprlMaterialConcreteAUS matConcreteAUS = new MprlMaterialConcreteAUS();
        var au_fc = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteAUS)}.{nameof(IMprlMaterialConcreteAUS.Fc)}");
        var au_fcm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteAUS)}.{nameof(IMprlMaterialConcreteAUS.Fcm)}");
        var au_epscp = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteAUS)}.{nameof(IMprlMaterialConcreteAUS.EpsilonCp)}");
        
        // The three values are checked together, so a missing Fcm rejects the element even when Fc
        // is present.
        if (au_fc == null || au_fcm == null || au_epscp == null)
          return null;

        matConcreteAUS.Fc = (double)au_fc.Value;
        matConcreteAUS.Fcm = (double)au_fcm.Value;
        matConcreteAUS.EpsilonCp = (double)au_epscp.Value;
        matConcrete = matConcreteAUS;
        break;

      // RUS needs only Fck, read under the "IMprlMaterialConcreteRUS" prefix.
      case CountryCode.RUS:
        IMprlMaterialConcreteRUS matConcreteRUS = new MprlMaterialConcreteRUS();
        var ru_fck = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteRUS)}.{nameof(IMprlMaterialConcreteRUS.Fck)}");
          if (ru_fck == null)
          return null;

        matConcreteRUS.Fck = (double)ru_fck.Value;
        matConcrete = matConcreteRUS;
        break;

      // CHN requires both Fc and Ft, and returns null if either is absent.
      case CountryCode.CHN:
        IMprlMaterialConcreteCHN matConcreteCHN = new MprlMaterialConcreteCHN();
        var ch_fc = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteCHN)}.{nameof(IMprlMaterialConcreteCHN.Fc)}");
        var ch_ft = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteCHN)}.{nameof(IMprlMaterialConcreteCHN.Ft)}");
        if (ch_fc == null || ch_ft == null)
          return null;

        matConcreteCHN.Fc = (double)ch_fc.Value;
        matConcreteCHN.Ft = (double)ch_ft.Value;
        matConcrete = matConcreteCHN;
        break;

      // IND reads four required values: Fck, Ecm, Epsc2 and Epscu2.
      case CountryCode.IND:
        IMprlMaterialConcreteIND matConcreteIND = new MprlMaterialConcreteIND();
        var in_fck = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteIND)}.{nameof(IMprlMaterialConcreteIND.Fck)}");
        var in_ecm = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteIND)}.{nameof(IMprlMaterialConcreteIND.Ecm)}");
        var in_epsc2 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteIND)}.{nameof(IMprlMaterialConcreteIND.Epsc2)}");
        var in_epscu2 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteIND)}.{nameof(IMprlMaterialConcreteIND.Epscu2)}");

        if (in_fck == null || in_ecm == null || in_epsc2 == null || in_epscu2 == null)
          return null;

        matConcreteIND.Fck = (double)in_fck.Value;
        matConcreteIND.Ecm = (double)in_ecm.Value;
        matConcreteIND.Epsc2 = (double)in_epsc2.Value;
        matConcreteIND.Epscu2 = (double)in_epscu2.Value;
        matConcrete = matConcreteIND;
        break;

      // HKG requires Fcu, E and Epscu2. E is read here and assigned again, from the same entry, in
      // the shared block after the switch.
      case CountryCode.HKG:
        IMprlMaterialConcreteHKG matConcreteHKG = new MprlMaterialConcreteHKG();
        var hk_fcu = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteHKG)}.{nameof(IMprlMaterialConcreteHKG.Fcu)}");
        // E is looked up under the shared "IMprlMaterial.E" key, not a HKG-prefixed one. The same
        // entry therefore serves both this case and the shared block.
        var hk_e = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterial)}.{nameof(IMprlMaterial.E)}");
        // The variable is named epsc2, but it reads the Epscu2 key and feeds the Epscu2 property
        // below.
        var hk_epsc2 = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterialConcreteHKG)}.{nameof(IMprlMaterialConcreteHKG.Epscu2)}");
        
        if (hk_fcu == null || hk_e == null || hk_epsc2 == null)
          return null;

        matConcreteHKG.Fcu = (double)hk_fcu.Value;
        matConcreteHKG.E = (double)hk_e.Value;
        matConcreteHKG.Epscu2 = (double)hk_epsc2.Value;
        matConcrete = matConcreteHKG;
        break;
    }

    // This check skips the shared step when the country code had no switch case. Every case that
    // fails a lookup has already returned.
    if (matConcrete != null)
    {
      // The shared material properties are set through the IMprlMaterial view of the same object
      // that the switch created.
      IMprlMaterial matConcreteMprlMat = matConcrete as IMprlMaterial;
      // These seven shared keys are required for every country code. They are checked only after
      // the code-specific values have been set, so a missing shared value still discards the
      // element.
      var e = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterial)}.{nameof(IMprlMaterial.E)}");
      var g = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterial)}.{nameof(IMprlMaterial.G)}");
      var p = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterial)}.{nameof(IMprlMaterial.Poisson)}");
      var sh = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterial)}.{nameof(IMprlMaterial.SpecificHeat)}");
      var tc = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterial)}.{nameof(IMprlMaterial.ThermalConductivity)}");
      var te = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterial)}.{nameof(IMprlMaterial.ThermalExpansion)}");
      var um = source.Data.FirstOrDefault(x => x.Name == $"{nameof(IMprlMaterial)}.{nameof(IMprlMaterial.UnitMass)}");

      // For example, a CEN entry with all twenty of its keys but no "IMprlMaterial.UnitMass" entry
      // returns null here, even though the CEN part was complete.
      if (e == null || g == null || p == null || sh == null || tc == null || te == null || um == null)
        return null;

      // The name comes from the source element itself, not from a data entry.
      matConcrete.Name = source.Name;
      // The parsed enum is written back, so the result carries the same country code that chose
      // its type.
      matConcreteMprlMat.CountryCode = countryCode;
      matConcreteMprlMat.E = (double)e.Value;
      matConcreteMprlMat.G = (double)g.Value;
      matConcreteMprlMat.Poisson = (double)p.Value;
      matConcreteMprlMat.SpecificHeat = (double)sh.Value;
      matConcreteMprlMat.ThermalConductivity = (double)tc.Value;
      matConcreteMprlMat.ThermalExpansion = (double)te.Value;
      matConcreteMprlMat.UnitMass = (double)um.Value;

      // An empty identifier is replaced with a new Guid. Converting the same source twice
      // therefore gives two different identifiers when the source has none, while a non-empty
      // identifier is kept unchanged.
      matConcrete.UniqueElementId = source.UniqueElementId == Guid.Empty ? Guid.NewGuid() : source.UniqueElementId;
      // The table identifier is copied as-is, with no replacement when it is empty.
      matConcrete.DatabaseTableUniqueId = source.DatabaseTableUniqueId;
    }

    // The result is a populated element, or null when the code had no case. Every earlier failure
    // has already returned null.
    return matConcrete;
  }
}
