/*
 * Rebuilds a reinforcement material object from a generic MprlElementData, whose Data list holds
 * named PropertyDescriptor values. The stored country code picks which concrete reinforcement
 * class is created. Each branch looks up its own named properties, returns null if any is missing,
 * unboxes numeric values to double and passes string values through the ConvertReinf helpers.
 * Afterwards the properties shared by every material are read the same way and copied onto the
 * element, together with its name, country code and ids. A missing property yields null, while a
 * country code with no branch throws.
 */
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Material;
using SyneLin.MprlModel.Material.Reinforcement;
using System;
using System.Linq;


namespace SyneLin.MprlModel.Tables
{
	public partial class MprlElementDataConverter
	{
		#region Material Reinforcement

		/// <summary>
		/// Convert Mprl Material to its specific class
		/// Used for converting from MprlElementData to Specific class
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		private static IMprlElement ConvertMaterialReinforcement(MprlElementData source)
		{
			

			// The country code is checked before anything else, because it picks the concrete
			// class; without it the method returns null and reads nothing further.
			PropertyDescriptor property = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.CountryCode");

			if (property == null)
				return null;

			IMprlElement element = null; 
			// Enum.Parse needs a string that names a CountryCode member, matched case-sensitively.
			// An unknown name throws. A non-string value becomes null through the as cast and also
			// throws, instead of returning null.
			CI.CountryCode c = (CI.CountryCode)Enum.Parse(typeof(CI.CountryCode), property.Value as string);
			switch (c)
			{
				case CI.CountryCode.EN:

					// The object is created before its properties are checked, so a missing
					// property just drops it by returning null.
					IMprlMaterialReinforcementECEN el = new MprlMaterialReinforcementECEN();

					// Property names carry the interface name as a prefix. FirstOrDefault takes
					// the first match, so a later duplicate name in Data is ignored.
					var propFyk = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementECEN.Fyk");
					var propCoeffFtkByFyk = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementECEN.CoeffFtkByFyk");
					var propEpsuk = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementECEN.Epsuk");
					var propFtk = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementECEN.Ftk");
					var propClass = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementECEN.Class");
					var propType = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementECEN.Type");
					var propFabrication = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementECEN.Fabrication");
					var propDiagramType = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementECEN.DiagramType");
					var propBarSurface = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementECEN.BarSurface");

					if (propFyk == null ||
						propCoeffFtkByFyk == null ||
						propEpsuk == null ||
						propFtk == null ||
						propClass == null ||
						propType == null ||
						propFabrication == null ||
						propDiagramType == null ||
						propBarSurface == null)
						return null;

					// These are unboxing casts, so each Value must be a boxed double; a boxed int
					// or float throws InvalidCastException.
					el.Fyk = (double)propFyk.Value;
					el.CoeffFtkByFyk = (double)propCoeffFtkByFyk.Value;
					el.Epsuk = (double)propEpsuk.Value;
					el.Ftk = (double)propFtk.Value;
					// String-valued properties are turned into their typed values by the
					// ConvertReinf helpers; as string hands them null when the stored value is not
					// a string.
					el.Class = ConvertReinfClass(propClass.Value as string);
					el.Type = ConvertReinfType(propType.Value as string);
					el.Fabrication = ConvertReinfFabrication(propFabrication.Value as string);
					el.DiagramType = ConvertReinfDiagramType(propDiagramType.Value as string);
					el.BarSurface = ConvertReinfBarSurface(propBarSurface.Value as string);

					element = el;
					break;
				// The ACI branch needs only three numeric values and no string-converted
				// properties.
				case CI.CountryCode.ACI:
					IMprlMaterialReinforcementACI acil = new MprlMaterialReinforcementACI();

					var propFy = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementACI.Fy");
					var propFu = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementACI.Fu");
					var propEpssu = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementACI.Epssu");

					if (propFy == null ||
						propFu == null ||
						propEpssu == null)
						return null;

					acil.Fy = (double)propFy.Value;
					acil.Fu = (double)propFu.Value;
					acil.Epssu = (double)propEpssu.Value;

					element = acil;
					break;
				case CI.CountryCode.AUS:
					// This variable is declared through its full namespace-qualified interface
					// name, while the concrete class comes from the imported namespaces.
					CI.MPRL.MprlModel_v2.Material.AUS.IMprlMaterialReinforcementAUS ausEl = new MprlMaterialReinforcementAUS();

					var propFsy = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementAUS.Fsy");
					var propFsu = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementAUS.Fsu");
					var propEpsilonSu = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementAUS.EpsilonSu");
					var propDuctiliyClass = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementAUS.DuctilityClass");

					if (propFsy == null ||
						propFsu == null ||
						propEpsilonSu == null ||
						propDuctiliyClass == null)
						return null;

					ausEl.Fsy = (double)propFsy.Value;
					ausEl.Fsu = (double)propFsu.Value;
					ausEl.EpsilonSu = (double)propEpsilonSu.Value;
					// Unlike the other string-backed fields, the ductility class is parsed with
					// TryParse and its result is not checked. An unrecognised string therefore
					// leaves the enum's default value instead of throwing. The (string) cast still
					// throws if the value is not a string.
					Enum.TryParse<CI.StructModel.Libraries.Material.AUS.DuctilityClassTypeAUS>((string)propDuctiliyClass.Value, out var ductilityClass);
					ausEl.DuctilityClass = ductilityClass;

					element = ausEl;
					break;
				// The SIA branch uses its own converters for type, fabrication and class, but
				// shares the diagram type and bar surface converters with the EN branch.
				case CI.CountryCode.SIA:
					IMprlMaterialReinforcementSIA siaEl = new MprlMaterialReinforcementSIA();

					var propFsk = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementSIA.Fsk");
					var propCoeffFtkByFsk = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementSIA.CoeffFtkByFsk");
					var propEpsukSia = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementSIA.Epsuk");
					var propEpsud = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementSIA.Epsud");
					var propFtkSia = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementSIA.Ftk");
					var propTypeSia = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementSIA.Type");
					var propFabricationSia = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementSIA.Fabrication");
					var propClassSia = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementSIA.Class");
					var propDiagramTypeSia = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementSIA.DiagramType");
					var propBarSurfaceSia = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementSIA.BarSurface");

					if (propFsk == null ||
						propCoeffFtkByFsk == null ||
						propEpsukSia == null ||
						propEpsud == null ||
						propFtkSia == null ||
						propTypeSia == null ||
						propFabricationSia == null ||
						propClassSia == null ||
						propDiagramTypeSia == null ||
						propBarSurfaceSia == null)
						return null;

					siaEl.Fsk = (double)propFsk.Value;
					siaEl.CoeffFtkByFsk = (double)propCoeffFtkByFsk.Value;
					siaEl.Epsuk = (double)propEpsukSia.Value;
					siaEl.Epsud = (double)propEpsud.Value;
					siaEl.Ftk = (double)propFtkSia.Value;
					siaEl.Type = ConvertReinfTypeSIA(propTypeSia.Value as string);
					siaEl.Fabrication = ConvertReinfFabricationSIA(propFabricationSia.Value as string);
					siaEl.Class = ConvertReinfClassSIA(propClassSia.Value as string);
					siaEl.DiagramType = ConvertReinfDiagramType(propDiagramTypeSia.Value as string);
					siaEl.BarSurface = ConvertReinfBarSurface(propBarSurfaceSia.Value as string);

					element = siaEl;
					break;
				// The GFRP branch reads three numeric values under the GFRP prefix, and none of
				// them go through a converter.
				case CI.CountryCode.GFRP:
					IMprlMaterialReinforcementGFRP gfrpEl = new MprlMaterialReinforcementGFRP();

					var propFfk0 = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementGFRP.Ffk0");
					var propFfk = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementGFRP.Ffk");
					var propEpsufULS= source.Data.FirstOrDefault(x => x.Name == "IMprlMaterialReinforcementGFRP.EpsufULS");

					if (propFfk0 == null ||
						propFfk == null ||
						propEpsufULS == null)
						return null;

					gfrpEl.Ffk0 = (double)propFfk0.Value;
					gfrpEl.Ffk = (double)propFfk.Value;
					gfrpEl.EpsufULS = (double)propEpsufULS.Value;

					element = gfrpEl;
					break;

				// Any other CountryCode member ends here and throws NotImplementedException, so an
				// unsupported code fails loudly while a missing property only yields null.
				default:
					throw new NotImplementedException();
			}

			// Every branch that falls through to here has assigned a newly created object, so in
			// practice this block always runs.
			if (element != null)
			{
				// The result of the as cast is used without a null check, so each concrete class
				// built above must also implement IMprlMaterial.
				var elMaterial = element as IMprlMaterial;

				var propE = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.E");
				var propG = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.G");
				var propPoisson = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.Poisson");
				var propSpecificHeat = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.SpecificHeat");
				var propThermalConductivity = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.ThermalConductivity");
				var propThermalExpansion = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.ThermalExpansion");
				var propUnitMass = source.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.UnitMass");

				// The shared properties are checked only after the country-specific ones, so a
				// missing shared property also throws away the object that was built and returns
				// null.
				if (propE == null ||
					propG == null ||
					propPoisson == null ||
					propSpecificHeat == null ||
					propThermalConductivity == null ||
					propThermalExpansion == null ||
					propUnitMass == null)
					return null;

				element.Name = source.Name;
				// The country code is set from the parsed value c, so the element always carries
				// the code that chose its class.
				elMaterial.CountryCode = c;
				elMaterial.E = (double)propE.Value;
				elMaterial.G = (double)propG.Value;
				elMaterial.Poisson = (double)propPoisson.Value;
				elMaterial.SpecificHeat = (double)propSpecificHeat.Value;
				elMaterial.ThermalConductivity = (double)propThermalConductivity.Value;
				elMaterial.ThermalExpansion = (double)propThermalExpansion.Value;
				elMaterial.UnitMass = (double)propUnitMass.Value;
				// An empty Guid in the source is replaced with a new one, so each converted
				// element gets a non-empty id; converting the same empty-id source twice gives two
				// different ids.
				element.UniqueElementId = source.UniqueElementId == Guid.Empty ? Guid.NewGuid() : source.UniqueElementId;
				// The table id is copied unchanged, with no substitution when it is empty.
				element.DatabaseTableUniqueId = source.DatabaseTableUniqueId;
			}

			return element;
		}

		#endregion
	}
}
