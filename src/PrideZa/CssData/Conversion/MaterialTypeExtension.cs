/*
 * Does the reverse of ToMaterialType: maps each of four material types back to its slot kind, so
 * converting one way and back returns the starting value.
 */
using SyneLin.WsLibCssService;
using PrideZa.CssData.Shapes;
using System;

namespace PrideZa.CssData.Conversion
{
    public static class MaterialTypeExtension
    {
        public static MaterialSlotType ToMaterialSlotType(this MaterialType materialSlotType)
        {
            return materialSlotType switch
            {
                MaterialType.SteelMetal => MaterialSlotType.Steel,
                MaterialType.FinalConcrete => MaterialSlotType.Concrete,
                MaterialType.WeldJoined => MaterialSlotType.Weld,
                MaterialType.Wood => MaterialSlotType.Timber,
                _ => throw new NotSupportedException($"Material type {materialSlotType} is not supported."),
            };
        }
    }
}
