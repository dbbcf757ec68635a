/*
 * Rebuilds bolt-grade and headed-stud-grade material elements from a MprlElementData record, whose
 * Data list holds name/value entries keyed as "Interface.Property". Each converter reads the
 * country code first and picks the concrete material type for that code. It then fills the
 * grade-specific values, and a shared block fills the common material properties and identity
 * fields. A missing required entry, or a country code with no case, yields null rather than a
 * partly filled element. GetData is a dictionary lookup that returns null instead of throwing when
 * a key is absent.
 */
using System;
using System.Linq;
using CI;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;

namespace SyneLin.MprlModel.Tables
{
	public partial class MprlElementDataConverter
	{
        /// <summary>
        /// Lookups match names exactly and take the first entry with that name, so a later
        /// duplicate with the same name is ignored.
        /// </summary>
        private static IMprlElement ConvertMaterialBoltGrade(MprlElementData source)
        {
            var countryCode = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.CountryCode");
            if (countryCode == null)
                return null;

            IMprlElement convertedElement = null;

            // Enum.Parse matches the stored string against CountryCode member names and throws,
            // rather than returning null, when the string is null or names no member. A Value that
            // is not a string becomes null through the as cast and so also throws here.
            switch ((CountryCode)Enum.Parse(typeof(CountryCode), countryCode.Value as string))
            {
                // These seven codes share the plain bolt-grade type, which carries only Fub, Fyb
                // and Elongation.
                case CountryCode.CEN:
                case CountryCode.GER:
                case CountryCode.Brazil:
                case CountryCode.RUS:
                case CountryCode.China:
                case CountryCode.Indonesia:
                case CountryCode.CUSTOM:
                    {
                        var material = new SyneLin.MprlModel.Mat.BoltGrade.MaterialBoltGrade() as SyneLin.MprlModel.Material.IMprlMaterialBoltGrade;
                        var fub = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialBoltGrade.Fub");
                        var fyb = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialBoltGrade.Fyb");
                        var elongation = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialBoltGrade.Elongation");

                        // All three entries are checked before any is assigned, so a half-filled
                        // material is never returned from this branch.
                        if (fub == null || fyb == null || elongation == null)
                            return null;

                        // The explicit cast unboxes, so each Value must already be a boxed double;
                        // a boxed int or a string throws InvalidCastException here rather than
                        // converting.
                        material.Fub = (double)fub.Value;
                        material.Fyb = (double)fyb.Value;
                        material.Elongation = (double)elongation.Value;

                        convertedElement = material;

                        break;
                    }


                // Malaysia uses the HKG variant, which adds Ps, Pbb and Pt to the three common
                // grade values. The common values are still read from the IMprlMaterialBoltGrade
                // keys, so both variants take Fub from the same entry.
                case CountryCode.Malaysia:
                    {
                        var material = new SyneLin.MprlModel.Mat.BoltGrade.MaterialBoltGradeHKG() as SyneLin.MprlModel.Material.IMprlMaterialBoltGradeHKG;
                        var fub = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialBoltGrade.Fub");
                        var fyb = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialBoltGrade.Fyb");
                        var elongation = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialBoltGrade.Elongation");
                        var ps = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialBoltGradeHKG.Ps");
                        var pbb = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialBoltGradeHKG.Pbb");
                        var pt = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialBoltGradeHKG.Pt");

                        if (fub == null || fyb == null || elongation == null || ps == null || pbb == null || pt == null)
                            return null;

                        material.Fub = (double)fub.Value;
                        material.Fyb = (double)fyb.Value;
                        material.Elongation = (double)elongation.Value;
                        material.Ps = (double)ps.Value;
                        material.Pbb = (double)pbb.Value;
                        material.Pt = (double)pt.Value;

                        convertedElement = material;

                        break;
                    }
            }

            // convertedElement is still null for any country not listed in the switch, so such
            // codes return null without the shared properties being read.
            if (convertedElement is not null)
            {
                // The shared IMprlMaterial properties are set through this second view of the same
                // object, so the concrete types created above must implement that interface for
                // these assignments to land.
                var mat = convertedElement as SyneLin.MprlModel.Material.IMprlMaterial;

                var e = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.E");
                var g = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.G");
                var poisson = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.Poisson");
                var specificHeat = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.SpecificHeat");
                var thermalConductivity = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.ThermalConductivity");
                var thermalExpansion = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.ThermalExpansion");
                var unitMass = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.UnitMass");

                // All seven shared values are required, and one absent entry discards the grade
                // values already read.
                if (e == null || g == null || poisson == null || specificHeat == null || thermalConductivity == null || thermalExpansion == null || unitMass == null)
                    return null;

                convertedElement.Name = source.Name;
                // The code is parsed a second time from the same entry, which gives the value the
                // switch already used.
                mat.CountryCode = (CountryCode)Enum.Parse(typeof(CountryCode), countryCode.Value as string);
                mat.E = (double)e.Value;
                mat.G = (double)g.Value;
                mat.Poisson = (double)poisson.Value;
                mat.SpecificHeat = (double)specificHeat.Value;
                mat.ThermalConductivity = (double)thermalConductivity.Value;
                mat.ThermalExpansion = (double)thermalExpansion.Value;
                mat.UnitMass = (double)unitMass.Value;
                // An empty source id is replaced, so Guid.Empty in gives a new random id out and
                // the element never keeps an empty id. A non-empty id is carried over unchanged.
                convertedElement.UniqueElementId = source.UniqueElementId == Guid.Empty ? Guid.NewGuid() : source.UniqueElementId;
                // The table id is copied as is, with no empty check.
                convertedElement.DatabaseTableUniqueId = source.DatabaseTableUniqueId;
            }

            return convertedElement;
        }

        /// <summary>
        /// Follows the same steps as the bolt-grade converter, but only CEN, Brazil and China
        /// produce a headed-stud grade; every other code returns null. Grade values are read from
        /// keys prefixed with IMprlMaterialHeadedStudGrade.
        /// </summary>
        private static IMprlElement ConvertMaterialHeadedStudGrade(MprlElementData source)
        {
            var countryCode = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.CountryCode");
            if (countryCode == null)
                return null;

            IMprlElement convertedElement = null;

            switch ((CountryCode)Enum.Parse(typeof(CountryCode), countryCode.Value as string))
            {
                case CountryCode.CEN:
                case CountryCode.Brazil:
                case CountryCode.China:
                    // The instance is created as soon as one of the three cases matches, before
                    // the values are checked, and is dropped if any value is missing.
                    CI.MPRL.MprlModel_v2.Material.Other.IMprlMaterialHeadedStudGrade material = new Material.HeadedStud.HeadedStudGrade();
                    {
                        var fub = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialHeadedStudGrade.Fub");
                        var fyb = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialHeadedStudGrade.Fyb");
                        var elongation = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialHeadedStudGrade.Elongation");

                        if (fub == null || fyb == null || elongation == null)
                            return null;

                        material.Fub = (double)fub.Value;
                        material.Fyb = (double)fyb.Value;
                        material.Elongation = (double)elongation.Value;

                        convertedElement = material;

                        break;
                    }
            }

            if (convertedElement is not null)
            {
                var mat = convertedElement as SyneLin.MprlModel.Material.IMprlMaterial;

                var e = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.E");
                var g = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.G");
                var poisson = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.Poisson");
                var specificHeat = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.SpecificHeat");
                var thermalConductivity = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.ThermalConductivity");
                var thermalExpansion = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.ThermalExpansion");
                var unitMass = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.UnitMass");

                // As in the bolt converter, a single missing shared entry returns null even though
                // the stud values were already set.
                if (e == null || g == null || poisson == null || specificHeat == null || thermalConductivity == null || thermalExpansion == null || unitMass == null)
                    return null;

                convertedElement.Name = source.Name;
                mat.CountryCode = (CountryCode)Enum.Parse(typeof(CountryCode), countryCode.Value as string);
                mat.E = (double)e.Value;
                mat.G = (double)g.Value;
                mat.Poisson = (double)poisson.Value;
                mat.SpecificHeat = (double)specificHeat.Value;
                mat.ThermalConductivity = (double)thermalConductivity.Value;
                mat.ThermalExpansion = (double)thermalExpansion.Value;
                mat.UnitMass = (double)unitMass.Value;
                // Same id rule as for bolt grades: an empty id becomes a new Guid.
                convertedElement.UniqueElementId = source.UniqueElementId == Guid.Empty ? Guid.NewGuid() : source.UniqueElementId;
                convertedElement.DatabaseTableUniqueId = source.DatabaseTableUniqueId;
            }

            return convertedElement;
        }

		/// <summary>
		/// Looks up a descriptor by exact key and returns null when the key is absent, so callers
		/// can test for null instead of catching KeyNotFoundException.
		/// </summary>
		private static PropertyDescriptor GetData(System.Collections.Generic.IDictionary<string, PropertyDescriptor> data, string name)
		{
			if (!data.TryGetValue(name, out var propertyDescriptor))
				return null;

			return propertyDescriptor;
		}
	}
}
