/*
 * Builds a structural cross-section from stored shape data once a material is supplied for each
 * slot. The slot types come from the shape's runtime type. Create checks the material count, then
 * builds an info object and a model used only for its name, and converts the info using those
 * materials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.MPRL;
using PrideZa.CssData.Conversion;
using PrideZa.CssData.Factories;
using PrideZa.CssData.Serialization;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Conversion;
using PrideZa.CssShapes.Factories;
using PrideZa.CssShapes.Services;
using ICrossSection = CI.StructModel.Libraries.CrossSection.ICrossSection;
using IMaterial = CI.StructModel.Libraries.Material.IMaterial;
using MaterialType = SyneLin.WsLibCssService.MaterialType;

namespace PrideZa.LibItemsInProjectEditor.Serialization
{
	internal class CssAssembler : ICssAssembler
	{
		private readonly CssObjectData _cssData;
		private readonly CssInfoFactory _cssInfoFactory;
		private readonly CssModelFactory _cssModelFactory;
		private readonly IGetMprlElement _getMprlElement;
		public IReadOnlyList<MaterialType> MaterialSlotTypes { get; }
		public CssAssembler(CssObjectData cssData, CssInfoFactory cssInfoFactory, IGetMprlElement getMprlElement,
			ICssRefResolver cssRefResolver)
		{
			_cssData = cssData;
			// Slots are positional: the material at index i passed to Create fills slot type i.
			MaterialSlotTypes = ShapeId.GetMaterialSlots(_cssData.Shape.GetType())
				.Select(x => x.ToMaterialType())
				.ToArray();

			_cssInfoFactory = cssInfoFactory;
			_cssModelFactory = new CssModelFactory(cssRefResolver);
			_getMprlElement = getMprlElement;
		}


		public ICrossSection Create(IReadOnlyList<IMaterial> materialSlots)
		{
			// For a shape with two slots, passing one material throws here.
			if (materialSlots.Count != MaterialSlotTypes.Count)
			{
				throw new ArgumentException($"Expected {MaterialSlotTypes.Count} materials but got {materialSlots.Count}.");
			}

			return CreateModel(materialSlots);
		}

		private ICrossSection CreateModel(IReadOnlyList<IMaterial> materialSlots)
		{
			// A null material becomes id -1 here instead of failing.
			var info = _cssInfoFactory.Create(_cssData, materialSlots.Select(x => x?.Id ?? -1).ToArray());
			var cssModel = _cssModelFactory.Create(info, (_) => 0);
			return info.ToSM(materialSlots, cssModel.Name, _getMprlElement);
		}
	}

	public static class CssAssemblerExtension
	{
		public static ICrossSection Create(this ICssAssembler cssAssembler, Func<MaterialType, IMaterial?> getDefaultMaterial)
		{
			// This yields one entry per slot type, so the count check always passes; a null
			// default later becomes id -1.
			var materialSlots = cssAssembler.MaterialSlotTypes.Select(getDefaultMaterial).ToList();
			return cssAssembler.Create(materialSlots);
		}
	}
}
