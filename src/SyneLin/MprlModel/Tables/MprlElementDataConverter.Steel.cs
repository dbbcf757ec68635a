/*
 * Turns a stored record, which holds a flat list of named property descriptors, into a steel
 * material object. The descriptor named "IMprlMaterial.CountryCode" selects which concrete steel
 * class to create. A switch fills that class's own strength values, using fixed defaults for its
 * optional factors. A shared block then copies the elastic, thermal and mass properties common to
 * every material, along with the name and ids. A missing required descriptor at either stage makes
 * the whole conversion return null rather than a partial object.
 */
using System;
using System.Linq;
using CI;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Material;
using SyneLin.MprlModel.Material.AS;
using SyneLin.MprlModel.Material.IS;
using SyneLin.MprlModel.Material.Steel;

namespace SyneLin.MprlModel.Tables;

public partial class MprlElementDataConverter
{
    /// <summary>
    /// Each lookup takes the first descriptor whose Name exactly equals "Interface.Property", so
    /// any later duplicates are ignored. Every numeric read is an unboxing cast to double, so the
    /// Value must be a boxed double. A boxed int or float throws InvalidCastException, and a null
    /// Value throws NullReferenceException.
    /// </summary>
    static private IMprlElement ConvertMaterialSteel(MprlElementData source)
    {
        PropertyDescriptor countryCode = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.CountryCode");
        // Without a country code there is no way to choose a concrete type, so nothing else in the
        // record is inspected.
        if (countryCode == null) return null;

        IMprlElement mprlElement = null;
        // If Value is not a string, the as-cast yields null and Enum.Parse throws. Parsing is
        // case-sensitive, so an unknown name throws ArgumentException. A numeric string such as
        // "99" parses even when no member has that value, and it then falls through to the default
        // case.
        CountryCode cc = (CountryCode)Enum.Parse(typeof(CountryCode), countryCode.Value as string);
        switch (cc)
        {
            case CountryCode.CorrespondingEuropean:
                // European branch: fu, fu40, fy and fy40 are required, while the two overstrength
                // factors are optional. Note that fc feeds GammaOVfu and fm feeds GammaOVfy.
                IMprlMaterialSteelECEN ecen = new MprlMaterialSteelECEN();
                PropertyDescriptor fu = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelECEN.fu");
                PropertyDescriptor fu40 = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelECEN.fu40");
                PropertyDescriptor fy = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelECEN.fy");
                PropertyDescriptor fy40 = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelECEN.fy40");
                PropertyDescriptor fc = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelECEN.GammaOVfu");
                PropertyDescriptor fm = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelECEN.GammaOVfy");

                // The required check runs after all lookups and before any assignment, so a failed
                // record discards the new instance without having touched it.
                if (fu == null || fu40 == null || fy == null || fy40 == null)
                    return null;
                ecen.fu = (double)fu.Value;
                ecen.fu40 = (double)fu40.Value;
                ecen.fy = (double)fy.Value;
                ecen.fy40 = (double)fy40.Value;
                // A record without the GammaOVfu descriptor gets 1.25, for example fu=360, fy=235
                // with no factors gives GammaOVfu=GammaOVfy=1.25.
                ecen.GammaOVfu = fc != null ? (double)fc.Value : 1.25;
                ecen.GammaOVfy = fm != null ? (double)fm.Value : 1.25;
                mprlElement = ecen;
                break;
            case CountryCode.SIA:
                // This branch requires all four strengths and has no optional factors, so any
                // other members keep whatever the class itself initialises.
                IMprlMaterialSteelSIA sia = new MprlMaterialSteelSIA();
                PropertyDescriptor fusia = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelSIA.fu");
                PropertyDescriptor fusia40 = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelSIA.fu40");
                PropertyDescriptor fysia = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelSIA.fy");
                PropertyDescriptor fysia40 = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelSIA.fy40");

                // A missing fu40 or fy40 fails the record here, even if fu and fy are present.
                if (fusia == null || fusia40 == null || fysia == null || fysia40 == null)
                    return null;
                sia.fu = (double)fusia.Value;
                sia.fu40 = (double)fusia40.Value;
                sia.fy = (double)fysia.Value;
                sia.fy40 = (double)fysia40.Value;
                mprlElement = sia;
                break;
            case CountryCode.ASTM:
                // Only fu and fy are required here, and the optional Ry and Rt are looked up after
                // that check passes.
                IMprlMaterialSteelASTM astm = new MprlMaterialSteelASTM();
                PropertyDescriptor fuastm = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelASTM.fu");
                PropertyDescriptor fyastm = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelASTM.fy");
                if (fuastm == null || fyastm == null)
                    return null;
                astm.fu = (double)fuastm.Value;
                astm.fy = (double)fyastm.Value;
                PropertyDescriptor ry = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelASTM.Ry");
                PropertyDescriptor rt = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelASTM.Rt");
                // The two defaults differ: a missing Ry becomes 1.5 and a missing Rt becomes 1.2.
                astm.Ry = (ry != null) ? (double)ry.Value : 1.5;
                astm.Rt = (rt != null) ? (double)rt.Value : 1.2;
                mprlElement = astm;
                break;
            case CountryCode.CAN:
                // This branch has the same shape as the previous one, but both Ry and Rt default
                // to 1.1.
                IMprlMaterialSteelCAN can = new MprlMaterialSteelCAN();
                PropertyDescriptor fucan = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelCAN.fu");
                PropertyDescriptor fycan = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelCAN.fy");
                if (fucan == null || fycan == null)
                    return null;
                can.fu = (double)fucan.Value;
                can.fy = (double)fycan.Value;
                PropertyDescriptor rycan = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelCAN.Ry");
                PropertyDescriptor rtcan = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelCAN.Rt");
                can.Ry = (rycan != null) ? (double)rycan.Value : 1.1;
                can.Rt = (rtcan != null) ? (double)rtcan.Value : 1.1;
                mprlElement = can;
                break;
            case CountryCode.AUS:
                // fu and fy are required. MaterialStrengthList and the two PhiOM factors are
                // optional.
                IMprlMaterialSteelAUS aus = new MprlMaterialSteelAUS();
                PropertyDescriptor fuaus = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelAUS.fu");
                PropertyDescriptor fyaus = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelAUS.fy");
                PropertyDescriptor fltaus = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelAUS.MaterialStrengthList");
                if (fuaus == null || fyaus == null)
                    return null;
                aus.fu = (double)fuaus.Value;
                aus.fy = (double)fyaus.Value;
                // A missing list descriptor gives an empty string, but a descriptor whose Value is
                // null leaves the property null, because the string cast passes null through.
                aus.MaterialStrengthList = (fltaus == null) ? string.Empty : (string)fltaus.Value;
                PropertyDescriptor phiOMFyaus = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelAUS.PhiOMFy");
                PropertyDescriptor phiOMFuaus = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelAUS.PhiOMFu");
                // Both PhiOM factors default to 1.3 when absent.
                aus.PhiOMFy = (phiOMFyaus != null) ? (double)phiOMFyaus.Value : 1.3;
                aus.PhiOMFu = (phiOMFuaus != null) ? (double)phiOMFuaus.Value : 1.3;
                mprlElement = aus;
                break;
            case CountryCode.RUS:
                // The required values are Run, Ryn and GammaM, and neither fu nor fy is read here.
                // The overstrength factors default to 1.25, and the list defaults to an empty
                // string.
                IMprlMaterialSteelRUS rus = new MprlMaterialSteelRUS();
                PropertyDescriptor runrus = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelRUS.Run");
                PropertyDescriptor ryrus = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelRUS.Ryn");
                PropertyDescriptor gammaMrus = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelRUS.GammaM");
                PropertyDescriptor gammaOFurus = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelRUS.GammaOVfu");
                PropertyDescriptor gammaOFyrus = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelRUS.GammaOVfy");
                PropertyDescriptor fltrus= source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelRUS.MaterialStrengthList");

                // The optional descriptors were already looked up above, but only the three
                // required ones decide whether the record converts.
                if (runrus== null || ryrus== null || gammaMrus == null)
                    return null;
                rus.Run = (double)runrus.Value;
                rus.Ryn = (double)ryrus.Value;
                rus.GammaM = (double)gammaMrus.Value;
                rus.MaterialStrengthList = (fltrus == null) ? string.Empty : (string)fltrus.Value;
                rus.GammaOVfu = gammaOFurus != null ? (double)gammaOFurus.Value : 1.25;
                rus.GammaOVfy = gammaOFyrus != null ? (double)gammaOFyrus.Value : 1.25;
                mprlElement = rus;
                break;
            case CountryCode.IRC:
                // The IRC country code builds the CHN class. fu, fy and f are all required, the
                // PhiOM factors default to 1.3, and the list is optional.
                IMprlMaterialSteelCHN chn = new MprlMaterialSteelCHN();
                PropertyDescriptor fuchn = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelCHN.fu");
                PropertyDescriptor fychn = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelCHN.fy");
                PropertyDescriptor fchn = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelCHN.f");
                PropertyDescriptor fltchn = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelCHN.MaterialStrengthList");
                PropertyDescriptor PhiOFuchn = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelCHN.PhiOMFu");
                PropertyDescriptor PhiOFychn = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelCHN.PhiOMFy");
                if (fuchn== null || fychn == null || fchn == null)
                    return null;
                chn.fu = (double)fuchn.Value;
                chn.fy = (double)fychn.Value;
                chn.f = (double)fchn.Value;
                chn.PhiOMFu = PhiOFuchn != null ? (double)PhiOFuchn.Value : 1.3;
                chn.PhiOMFy = PhiOFychn != null ? (double)PhiOFychn.Value : 1.3;
                chn.MaterialStrengthList = (fltchn== null) ? string.Empty : (string)fltchn.Value;
                mprlElement = chn;
                break;
            case CountryCode.IND:
                // fu and fy are required, while the two GammaOV factors (default 1.25) and the
                // strength list are optional.
                IMprlMaterialSteelIND ind = new MprlMaterialSteelIND();
                PropertyDescriptor fuind = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelIND.fu");
                PropertyDescriptor fyind = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelIND.fy");
                PropertyDescriptor oFuind = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelIND.GammaOVfu");
                PropertyDescriptor oFyind = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelIND.GammaOVfy");
                PropertyDescriptor fltind = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelIND.MaterialStrengthList");

                if (fuind == null || fyind == null)
                    return null;
                ind.fu = (double)fuind.Value;
                ind.fy = (double)fyind.Value;
                ind.MaterialStrengthList = (fltind == null) ? string.Empty : (string)fltind.Value;
                ind.GammaOVfu = oFuind != null ? (double)oFuind.Value : 1.25;
                ind.GammaOVfy = oFyind != null ? (double)oFyind.Value : 1.25;
                mprlElement = ind;
                break;
            case CountryCode.HKG:
                // The strengths are read from descriptors named Us and Ys rather than fu and fy,
                // so a record using the fu and fy names would fail the check below.
                IMprlMaterialSteelHKG hkg = new MprlMaterialSteelHKG();
                PropertyDescriptor fuhkg = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelHKG.Us");
                PropertyDescriptor fyhkg = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelHKG.Ys");
                PropertyDescriptor oFuhkg = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelHKG.GammaOVfu");
                PropertyDescriptor oFyhkg = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelHKG.GammaOVfy");
                PropertyDescriptor flthkg = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialSteelHKG.MaterialStrengthList");

                if (fuhkg == null || fyhkg == null)
                    return null;
                hkg.Us = (double)fuhkg.Value;
                hkg.Ys = (double)fyhkg.Value;
                hkg.MaterialStrengthList = (flthkg == null) ? string.Empty : (string)flthkg.Value;
                hkg.GammaOVfu = oFuhkg != null ? (double)oFuhkg.Value : 1.25;
                hkg.GammaOVfy = oFyhkg != null ? (double)oFyhkg.Value : 1.25;
                mprlElement = hkg;
                break;
            // Any other parsed code leaves mprlElement null, which skips the shared block and
            // makes the method return null.
            default:
                break;
        }
        // The shared properties are filled only after a branch has produced an object, so they
        // apply the same way to every country type.
        if (mprlElement != null)
        {
            // Every branch creates a material class, and this cast gives access to the members
            // shared through IMprlMaterial.
            IMprlMaterial mprlMaterial = mprlElement as IMprlMaterial;
            PropertyDescriptor staticModuleSteel = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.E");
            PropertyDescriptor shearModuleSteel = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.G");
            PropertyDescriptor pisonConstantSteel = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.Poisson");
            PropertyDescriptor specificHeatSteel = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.SpecificHeat");
            PropertyDescriptor thermalConductSteel = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.ThermalConductivity");
            PropertyDescriptor thermalExpansSteel = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.ThermalExpansion");
            PropertyDescriptor massSteel = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.UnitMass");

            // All seven common properties are mandatory. Lacking any one of them discards the
            // fully populated country-specific object and returns null.
            if (staticModuleSteel == null || shearModuleSteel == null || pisonConstantSteel == null
                || specificHeatSteel == null || thermalConductSteel == null
                || thermalExpansSteel == null || massSteel == null)
                return null;

            // Name, country code and ids are assigned only once every required value has been
            // found, so a returned object is always fully populated.
            mprlElement.Name = source.Name;
            mprlMaterial.CountryCode = cc;
            mprlMaterial.E = (double)staticModuleSteel.Value;
            mprlMaterial.G = (double)shearModuleSteel.Value;
            mprlMaterial.Poisson = (double)pisonConstantSteel.Value;
            mprlMaterial.SpecificHeat = (double)specificHeatSteel.Value;
            mprlMaterial.ThermalConductivity = (double)thermalConductSteel.Value;
            mprlMaterial.ThermalExpansion = (double)thermalExpansSteel.Value;
            mprlMaterial.UnitMass = (double)massSteel.Value;
            // An empty source id is replaced by a new Guid. Converting the same id-less record
            // twice therefore yields two objects with different UniqueElementId values, while a
            // non-empty id is kept as is.
            mprlElement.UniqueElementId = source.UniqueElementId == System.Guid.Empty ? System.Guid.NewGuid() : source.UniqueElementId;
            // The table id is copied unchanged, including when it is empty.
            mprlElement.DatabaseTableUniqueId = source.DatabaseTableUniqueId;
        }
        // The result is null if the country code was missing or unmatched, or if any required
        // descriptor was absent. Otherwise it is the populated country-specific object.
        return mprlElement;
    }
}
