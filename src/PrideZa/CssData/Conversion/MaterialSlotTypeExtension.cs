/*
 * Converts each of four material slot kinds to its material type, throwing for any other value;
 * MaterialTypeExtension maps the same four pairs back.
 */
using System;
using SyneLin.WsLibCssService;
using PrideZa.CssData.Shapes;

namespace PrideZa.CssData.Conversion
{
    public static class MaterialSlotTypeExtension
    {
        public static MaterialType ToMaterialType(this MaterialSlotType materialSlotType)
        {
            return materialSlotType switch
            {
                MaterialSlotType.Steel => MaterialType.SteelMetal,
                MaterialSlotType.Concrete => MaterialType.FinalConcrete,
                MaterialSlotType.Weld => MaterialType.WeldJoined,
                MaterialSlotType.Timber => MaterialType.Wood,
                _ => throw new NotSupportedException($"Material slot type {materialSlotType} is not supported."),
            };

        }
    }
}
