/*
 * Turns a cross-section into a serializable CssObjectData. A CssInfoFactory built around the
 * supplied MPRL element lookup produces the shape and reference info, and the shape is stored with
 * its numeric id. The parent reference, and the component reference for composed sections, are
 * mapped to serializable reference types. Custom references are then removed unless the settings
 * keep them, so with no settings passed only MPRL references survive.
 */
using PrideZa.CssData.Data;
using PrideZa.CssData.Factories;
using PrideZa.CssData.Serialization;
using PrideZa.CssData.Shapes;
using CiCrossSection = CI.StructModel.Libraries.CrossSection.ICrossSection;

namespace PrideZa.CssData
{
    public class CrossSectionSerializer : ICrossSectionSerializer
    {
        private readonly CssInfoFactory _cssInfoFactory;

        public CrossSectionSerializer(SyneLin.MPRL.IGetMprlElement getMprlElement)
        {
            // The factory holds the lookup for every later ToSerializable call on this instance.
            _cssInfoFactory = new(getMprlElement);
        }
        public CssObjectData ToSerializable(CiCrossSection crossSection, SerializationSettings? settings = null)
        {
            // A default settings object leaves IncludeUserRef false, so custom references get
            // removed.
            settings ??= new();

            var cssInfoData = _cssInfoFactory.Create(crossSection);

            var serializable = new CssObjectData
            {
                ShapeType = ShapeId.GetId(cssInfoData.Shape),
                Shape = cssInfoData.Shape,
                Parent = ConvertRef(cssInfoData.Parent),
            };
            // Only composed info carries a Component; for any other info, Component stays unset.
            var cssInfoDataComposed = cssInfoData as CssInfoComposed;
            if (cssInfoDataComposed is not null)
            {
                serializable.Component = ConvertRef(cssInfoDataComposed.Component);
            }

            HackUserRef(serializable, settings);
            return serializable;

            // Mprl refs keep their table id and element name, Custom refs keep their id with the
            // flag set to false, and null or any other reference type becomes null.
            static CssObjectDataRef? ConvertRef(CssRef? cssRefData)
            {
                if (cssRefData is CssRef.Mprl refMprl)
                {
                    return new CssObjectDataRef.Mprl(refMprl.TableId, refMprl.ElementName);
                }
                else if (cssRefData is CssRef.Custom customMirl)
                {
                    return new CssObjectDataRef.Custom(customMirl.Id, false);
                }

                return null;
            }
            static void HackUserRef(CssObjectData serializable, SerializationSettings settings)
            {
                // This runs after both references are converted, so Parent and Component are
                // nulled only when they are Custom; Mprl references are kept either way.
                if (!settings.IncludeUserRef)
                {
                    if (serializable.Parent is CssObjectDataRef.Custom)
                    {
                        serializable.Parent = null;
                    }

                    if (serializable.Component is CssObjectDataRef.Custom)
                    {
                        serializable.Component = null;
                    }
                }
            }
        }
    }
}
