/*
 * Immutable records for a cross-section's shape, material slots, optional user name and parent
 * reference, with one variant adding a component reference and one taking a ShapeSteelGcss shape.
 */
using PrideZa.CssData.Shapes;
using System.Collections.Generic;

namespace PrideZa.CssData.Data;

public record CssInfo(ICssShape Shape, IReadOnlyList<MaterialSlot> MaterialSlots, string UserName = null, CssRef Parent = null);
public record CssInfoComposed(ICssShape Shape, IReadOnlyList<MaterialSlot> MaterialSlots, string UserName = null, CssRef Parent = null, CssRef Component = null)
	: CssInfo(Shape, MaterialSlots, UserName, Parent);
/// <summary>
/// GcssShape is passed to the base constructor as Shape, so Shape returns the same object.
/// </summary>
public record CssInfoGeneral(ShapeSteelGcss GcssShape, IReadOnlyList<MaterialSlot> MaterialSlots, string UserName = null, CssRef Parent = null)
	: CssInfo(GcssShape, MaterialSlots, UserName, Parent);
