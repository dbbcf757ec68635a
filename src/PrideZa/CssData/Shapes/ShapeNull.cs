/*
 * Defines a shape with no data, exposing the static TypeName and MaterialSlots fields that ShapeId
 * reads, a one-entry slot array, and an empty default name.
 */
using System;

namespace PrideZa.CssData.Shapes;

public sealed record ShapeNull : ICssShape
{
    public static readonly Guid Id = new Guid("{1D379557-F101-44F0-B8F2-AC85F99B1EBA}");
    public static readonly MaterialSlotType[] MaterialSlots = new MaterialSlotType[1];

    public static readonly string TypeName = "<null>";

    public string GetDefaultName(CssStringFormatter _)
    {
        return string.Empty;
    }
}
