/*
 * Builds CssInfo records that describe a cross-section, either from a structural-model
 * cross-section or from serialized object data plus an array of material ids. Both public Create
 * overloads sort the shape the same way. If the shape's id equals ShapeSteelGcss.Id it takes the
 * general branch; otherwise a sub-shape id sends it to the composed branch with its component
 * type, and anything else goes to the parametric branch. The model path gets its material slots
 * from the converter and its name and references from the cross-section. The serialized path pairs
 * slot types with ids by index and reads its references from the data. Only component-reference
 * recovery uses the injected MPRL lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.CssData.Conversion;

namespace PrideZa.CssData.Factories;

public class CssInfoFactory
{
	/// <summary>
	/// Used only by RecoverComponentRef to find an MPRL element by name; the static members never
	/// touch it.
	/// </summary>
	private readonly SyneLin.MPRL.IGetMprlElement _getMprlElement;
	public CssInfoFactory(SyneLin.MPRL.IGetMprlElement getMprlElement)
	{
		_getMprlElement = getMprlElement;
	}

	public PrideZa.CssData.Data.CssInfo Create(CI.StructModel.Libraries.CrossSection.ICrossSection css)
	{
		// The converter returns the shape and, through the out list, each material with its type.
		// The list order becomes the slot order, and a null material gives a slot with a null id.
		PrideZa.CssData.Shapes.ICssShape iCssShape = PrideZa.CssData.Conversion.SMToShapeConverter.Convert(css, out List<(CI.StructModel.Libraries.Material.IMaterial, SyneLin.WsLibCssService.MaterialType)> materialsWithTypes);
		Guid id = PrideZa.CssData.Shapes.ShapeId.GetId(iCssShape);
		Type type = PrideZa.CssData.Shapes.ShapeId.GetType(id);
		List<PrideZa.CssData.Shapes.MaterialSlot> materialSlots = materialsWithTypes.Select(x => new PrideZa.CssData.Shapes.MaterialSlot(x.Item2.ToMaterialSlotType(), x.Item1?.Id)).ToList();
		// The general steel check runs first, so a general shape never reaches the sub-shape
		// lookup.
		if (id == PrideZa.CssData.Shapes.ShapeSteelGcss.Id)
		{
			return CreateGeneral(iCssShape, css, materialSlots);
		}

		// A sub-shape id marks a composed shape; its type is resolved so slot types and reference
		// recovery can follow the component kind.
		Guid? subShapeId = PrideZa.CssData.Shapes.ShapeId.GetSubShapeId(type);
		if (subShapeId.HasValue)
		{
			Guid uValue = subShapeId.GetValueOrDefault();
			Type componentType = PrideZa.CssData.Shapes.ShapeId.GetType(uValue);
			return CreateComposed(iCssShape, css, materialSlots, componentType);
		}

		return CreateParametric(iCssShape, css, materialSlots);
	}

	/// <summary>
	/// materialIds must hold at least as many entries as the shape's slot types, because
	/// CreateMaterialSlots indexes it by position.
	/// </summary>
	public PrideZa.CssData.Data.CssInfo Create(PrideZa.CssData.Serialization.CssObjectData cssData, int[] materialIds)
	{
		PrideZa.CssData.Shapes.ICssShape shape = cssData.Shape;
		Guid id = PrideZa.CssData.Shapes.ShapeId.GetId(shape);
		Type type = PrideZa.CssData.Shapes.ShapeId.GetType(id);
		if (id == PrideZa.CssData.Shapes.ShapeSteelGcss.Id)
		{
			return CreateGeneral(shape, materialIds);
		}

		Guid? subShapeId = PrideZa.CssData.Shapes.ShapeId.GetSubShapeId(type);
		if (subShapeId.HasValue)
		{
			Guid uValue = subShapeId.GetValueOrDefault();
			Type componentType = PrideZa.CssData.Shapes.ShapeId.GetType(uValue);
			return CreateComposed(shape, cssData, materialIds, componentType);
		}

		return CreateParametric(shape, cssData, materialIds);
	}

	private PrideZa.CssData.Data.CssInfoGeneral CreateGeneral(PrideZa.CssData.Shapes.ICssShape shape, CI.StructModel.Libraries.CrossSection.ICrossSection css, List<PrideZa.CssData.Shapes.MaterialSlot> materialSlots)
	{
		// CssName is usually empty for the custom sections, however we store the name of the item
		string name = css.Name;
		// Create routes here only when the shape id equals ShapeSteelGcss.Id, and the cast relies
		// on that.
		return new PrideZa.CssData.Data.CssInfoGeneral((PrideZa.CssData.Shapes.ShapeSteelGcss)shape, materialSlots, name, null);
	}

	private PrideZa.CssData.Data.CssInfoGeneral CreateGeneral(PrideZa.CssData.Shapes.ICssShape shape, int[] materials)
	{
		// The serialized data carries no name, so the user name stays null.
		List<PrideZa.CssData.Shapes.MaterialSlot> materialSlots = CreateMaterialSlots(PrideZa.CssData.Shapes.ShapeId.GetMaterialSlots(shape.GetType()), materials);
		return new PrideZa.CssData.Data.CssInfoGeneral((PrideZa.CssData.Shapes.ShapeSteelGcss)shape, materialSlots, null, null);
	}

	private PrideZa.CssData.Data.CssInfoComposed CreateComposed(PrideZa.CssData.Shapes.ICssShape shape, CI.StructModel.Libraries.CrossSection.ICrossSection css, List<PrideZa.CssData.Shapes.MaterialSlot> materialSlots, Type componentType)
	{
		// An explicit component reference is preferred. Only when it is absent is one recovered
		// from the inner section's MPRL name, and that recovery may still give null.
		PrideZa.CssData.Data.CssRef? cssRef = ConvertRef(css.ComponentRef) ?? RecoverComponentRef(css, componentType);

		// CssName is usually empty for the composed sections, however we store the name of the item
		string name = css.Name;

		return new PrideZa.CssData.Data.CssInfoComposed(shape, materialSlots, UserName: name, GetParent(css), cssRef);
	}

	private static PrideZa.CssData.Data.CssInfoComposed CreateComposed(PrideZa.CssData.Shapes.ICssShape shape, PrideZa.CssData.Serialization.CssObjectData cssData, int[] materials, Type componentType)
	{
		// Slot types come from the component type, not the outer shape type as in the general and
		// parametric overloads, so materials must be ordered for the component.
		List<PrideZa.CssData.Shapes.MaterialSlot> materialSlots = CreateMaterialSlots(PrideZa.CssData.Shapes.ShapeId.GetMaterialSlots(componentType), materials);
		return new PrideZa.CssData.Data.CssInfoComposed(shape, materialSlots, null, ConvertRef(cssData.Parent), ConvertRef(cssData.Component));
	}

	private static PrideZa.CssData.Data.CssInfo CreateParametric(PrideZa.CssData.Shapes.ICssShape shape, CI.StructModel.Libraries.CrossSection.ICrossSection css, List<PrideZa.CssData.Shapes.MaterialSlot> materialSlots)
	{
		// CssName is usually empty for the parametric sections, however we store the name of the item
		string name = css.Name;
		return new PrideZa.CssData.Data.CssInfo(shape, materialSlots, UserName: name, GetParent(css));
	}

	private static PrideZa.CssData.Data.CssInfo CreateParametric(PrideZa.CssData.Shapes.ICssShape shape, PrideZa.CssData.Serialization.CssObjectData cssData, int[] materials)
	{
		List<PrideZa.CssData.Shapes.MaterialSlot> materialSlots = CreateMaterialSlots(PrideZa.CssData.Shapes.ShapeId.GetMaterialSlots(shape.GetType()), materials);
		return new PrideZa.CssData.Data.CssInfo(shape, materialSlots, null, ConvertRef(cssData.Parent));
	}

	/// <summary>
	/// Pairs slot types and material ids by index. For example, types [A, B] with materials [5, 7]
	/// give slots (A, 5) and (B, 7). Extra materials are ignored, while too few throw
	/// IndexOutOfRangeException.
	/// </summary>
	private static List<PrideZa.CssData.Shapes.MaterialSlot> CreateMaterialSlots(PrideZa.CssData.Shapes.MaterialSlotType[] materialSlotTypes, int[] materials)
	{
		List<PrideZa.CssData.Shapes.MaterialSlot> materialSlots = new List<PrideZa.CssData.Shapes.MaterialSlot>();
		for (int i = 0; i < materialSlotTypes.Length; i++)
		{
			PrideZa.CssData.Shapes.MaterialSlot materialSlot = new PrideZa.CssData.Shapes.MaterialSlot(materialSlotTypes[i], materials[i]);
			materialSlots.Add(materialSlot);
		}
		return materialSlots;
	}

	/// <summary>
	/// Gets a Mprl or Custom reference to parent shape.
	/// </summary>
	/// <param name="css"> </param>
	/// <returns> The recovered reference. </returns>
	public static PrideZa.CssData.Data.CssRef? GetParent(CI.StructModel.Libraries.CrossSection.ICrossSection css)
	{
		// An explicit ParentRef wins. Otherwise an Mprl reference is built only when MprlTableID
		// is non-empty and MPRLName is non-empty. For example, a null ParentRef with a set table
		// id and name "X" gives Mprl(table id, "X"); if either is missing, the result is null.
		PrideZa.CssData.Data.CssRef cssRef = ConvertRef(css.ParentRef);
		if (cssRef == null && css.MprlTableID != Guid.Empty && (!string.IsNullOrEmpty(css.MPRLName)))
		{
			cssRef = new PrideZa.CssData.Data.CssRef.Mprl(css.MprlTableID, css.MPRLName);
		}

		return cssRef;
	}

	private static PrideZa.CssData.Data.CssRef? ConvertRef(CI.StructModel.Libraries.CrossSection.ICssRefData? cssRefData)
	{
		if (cssRefData == null)
		{
			return null;
		}

		return ConvertRefData(cssRefData);
	}

	private static PrideZa.CssData.Data.CssRef? ConvertRef(PrideZa.CssData.Serialization.CssObjectDataRef? cssRefData)
	{
		if (cssRefData == null)
		{
			return null;
		}

		return ConvertRefData(cssRefData);
	}

	/// <summary>
	/// Maps only the Mprl and Custom variants; any other reference type throws
	/// NotImplementedException.
	/// </summary>
	private static PrideZa.CssData.Data.CssRef ConvertRefData(CI.StructModel.Libraries.CrossSection.ICssRefData cssRefData)
	{
		if (cssRefData is CI.StructModel.Libraries.CrossSection.CssRefData.Mprl mprlData)
		{
			return new PrideZa.CssData.Data.CssRef.Mprl(mprlData.TableId, mprlData.ElementName);
		}

		if (cssRefData is CI.StructModel.Libraries.CrossSection.CssRefData.Custom customData)
		{
			return new PrideZa.CssData.Data.CssRef.Custom(customData.Id, customData.IsGeneralCss);
		}

		throw new NotImplementedException();
	}

	private static PrideZa.CssData.Data.CssRef ConvertRefData(PrideZa.CssData.Serialization.CssObjectDataRef cssRefData)
	{
		if (cssRefData is PrideZa.CssData.Serialization.CssObjectDataRef.Mprl mprlData)
		{
			return new PrideZa.CssData.Data.CssRef.Mprl(mprlData.TableId, mprlData.ElementName);
		}

		if (cssRefData is PrideZa.CssData.Serialization.CssObjectDataRef.Custom customData)
		{
			// Serialized custom references carry no general-section flag, so it is set to false
			// here.
			return new PrideZa.CssData.Data.CssRef.Custom(customData.Id, false);
		}

		throw new NotImplementedException();
	}

	private PrideZa.CssData.Data.CssRef? RecoverComponentRef(CI.StructModel.Libraries.CrossSection.ICrossSection css, Type componentType)
	{
		// Only the wrapper types listed in GetInnerCrossSection have an inner section; for all
		// others nothing can be recovered.
		CI.StructModel.Libraries.CrossSection.ICrossSection? innerCrossSection = GetInnerCrossSection(css);
		if (innerCrossSection == null)
		{
			return null;
		}

		string mpRLName = innerCrossSection.MPRLName;
		if (string.IsNullOrEmpty(mpRLName))
		{
			return null;
		}

		// A component type with no MPRL cross-section type throws rather than returning null,
		// unlike the missing-name cases above.
		SyneLin.MprlModel.CssType? mprlCssType = PrideZa.CssData.Conversion.MprlConvert.GetMprlCssType(componentType);
		if (mprlCssType == null)
		{
			throw new NotImplementedException();
		}

		// The search is limited to cross-section tables of the component's type, so a name shared
		// with another kind of element does not match.
		var filter = new SyneLin.MprlModel.MprlFilter() { ContainerType = SyneLin.MprlModel.TableContainerType.CrossSections, CrossSectionTypeFilter = mprlCssType.Value };
		// The element is searched by the inner section's name with this filter, and the found
		// element's table id and name form the reference.
		SyneLin.MprlModel.IMprlElement? mprlElement = _getMprlElement.GetMprlElement(mpRLName, Guid.Empty, filter, null);
		if (mprlElement == null)
		{
			return null;
		}

		return new PrideZa.CssData.Data.CssRef.Mprl(mprlElement.DatabaseTableUniqueId, mprlElement.Name);
	}

	private static CI.StructModel.Libraries.CrossSection.ICrossSection? GetInnerCrossSection(CI.StructModel.Libraries.CrossSection.ICrossSection css)
	{
		// A pair section yields its first part. A trapezoid and the box variants yield their
		// single inner section, and every other type yields null.
		return css switch
		{
			CI.StructModel.Libraries.CrossSection.CrossSectionBox2I cssBox2I => cssBox2I.CrossSection,
			CI.StructModel.Libraries.CrossSection.CrossSectionBox2L cssBox2L => cssBox2L.CrossSection,
			CI.StructModel.Libraries.CrossSection.CrossSectionBox2U cssBox2U => cssBox2U.CrossSection,
			CI.StructModel.Libraries.CrossSection.CrossSectionBox4L cssBox4L => cssBox4L.CrossSection,
			CI.StructModel.Libraries.CrossSection.PairCrossSection cssPair => cssPair.CrossSectionPart1,
			CI.StructModel.Libraries.CrossSection.CrossSectionTI cssTrapez => cssTrapez.CrossSection,
			_ => null
		};
	}
}
