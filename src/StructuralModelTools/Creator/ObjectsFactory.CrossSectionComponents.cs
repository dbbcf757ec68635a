/*
 * Converts open-model cross-section objects into structural-model cross sections. The cold-formed
 * converter builds a general section from a centre-line polyline, a material, an alpha correction
 * factor and I1. The component converter fills a cross section that already exists with converted
 * components and gives each one a unique id. When a section with several components still has an
 * unknown type, it is classified as complex or reinforced concrete. If it has no
 * GcssComponentsAttribute yet, one is built that chains the components by id. Nested objects are
 * converted through ProductV2, using the shared reference map and message list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CI.DataModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Loading;
using CI.StructModel.Libraries.Material;

using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Message;
using SyneLin.WsLibCssService.Gcss;

using Singletons;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        /// <summary>
        /// Returns null if the object is not a cold-formed general section or has no Qshape
        /// polyline; otherwise returns a General-type section that takes the source's name.
        /// </summary>
        private object ConvertCrossSectionGeneralColdFormed(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            var crossSectionFactory = new CssFactory(null);
            if (!(openObj is CrossSectionGeneralColdFormed crossSectionGeneral))
            {
                return null;
            }

            PolyLine2D polyline = crossSectionGeneral.GetQshape();
            if (polyline is null)
            {
                return null;
            }

            // The material is converted by ProductV2 under the "Material" property, and the as
            // cast yields null if the result is not an IMaterial.
            IMaterial mat = this.ProductV2(creator, crossSectionGeneral, "Material", crossSectionGeneral.Material, openModel, refMap, messages) as IMaterial;

            CI.Geometry2D.IPolyLine2D convertedReflinePoly = new CI.Geometry2D.PolyLine2D();
            // The empty polyline is filled with the converted Qshape points before the section is
            // built from it.
            this.convertQshape(creator, polyline, convertedReflinePoly, openModel, refMap, messages);

            double alphaCorrection = crossSectionGeneral.AlphaCorrectionFactor;
            double momentOfInertia = crossSectionGeneral.I1;

            var section = crossSectionFactory.CreateGeneralSectionWithMaxWidth(convertedReflinePoly, alphaCorrection, momentOfInertia, mat, -1);
            section.SetType(CI.StructModel.Libraries.CrossSection.CrossSectionType.General);
            section.Name = crossSectionGeneral.Name;

            return section;
        }

        /// <summary>
        /// Fills smObj, the section created for openObj, with converted components and returns true
        /// in every path, including when either object has an unexpected type.
        /// </summary>
        private bool ConvertCrossSectionComponent(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (!(smObj is CI.StructModel.Libraries.CrossSection.CrossSection conv))
            {
                return true;
            }

            if (!(openObj is CrossSectionComponent component))
            {
                return true;
            }

            conv.SetId(component.Id);
            conv.Name = component.Name;

            if (component.Components.Count == 0)
            {
                return true;
            }

            // The highest incoming id is the base from which duplicate ids are renumbered in the
            // loop below.
            int maxId = component.Components.Max(it => it.ComponentID);
            // A component id of 0 throws, so every accepted id is non-zero.
            if (component.Components.Any(x => x.ComponentID == 0))
            {
                throw new NotSupportedException("Geometric CSS without component id is currently not supported. All components need an id set.");
            }

            var usedIds = new HashSet<int>();

            foreach (SyneLin.OpenModel.CrossSection.CssComponent cssU in component.Components)
            {
                var cssC = ProductV2(creator, cssU, openModel, false, refMap, messages) as CI.StructModel.Libraries.CrossSection.CssComponent;
                if (cssC.Manufacturing is 0)
                {
                    cssC.Manufacturing = 1;
                }

                int id = cssU.ComponentID;

                // A repeated id takes the next number above the highest so far. For example, ids
                // 1, 2, 2 become 1, 2, 3, and maxId rises to 3, so a later duplicate would get 4.
                if (usedIds.Contains(id))
                {
                    maxId++;
                    id = maxId;
                }

                usedIds.Add(id);
                cssC.SetId(id);

                conv.GetComponents().Add(cssC);
            }

            // Classification and the component attribute apply only to sections with more than one
            // component.
            if (conv.GetComponents().Count > 1)
            {
                IEnumerable<CI.StructModel.Libraries.CrossSection.ICssComponent> components = conv.GetComponents();
                var minPhase = components.Min(c => c.GetPhase());

                bool hasMinPhase = components.Any(x => x.GetPhase() == minPhase);

                if (conv.GetCrossSectionType() == CI.StructModel.Libraries.CrossSection.CrossSectionType.TYPE_UNKNOWN)
                {
                    conv.SetType(CI.StructModel.Libraries.CrossSection.CrossSectionType.Complex);

                    // Only the first component's material is checked: concrete makes the section
                    // reinforced concrete, and anything else leaves it Complex.
                    if (conv.GetComponents()[0].Material is IMatConcrete)
                    {
                        conv.SetType(CI.StructModel.Libraries.CrossSection.CrossSectionType.ReinforcedConcrete);
                    }

                    CssFactory factory = new CssFactory(null, null);
                    // An existing attribute is left untouched.
                    if (!conv.HasAttribute<GcssComponentsAttribute>())
                    {
                        var gcssComponents = new GcssComponentsAttribute();

                        foreach (var cpp in conv.GetComponents())
                        {
                            var dataItem = new CssComponentDataItem();
                            // The outline start point is stored on the item and passed negated to
                            // CreateRegionSection together with a clone of the region, so the
                            // component's own geometry object is not handed to the new section.
                            dataItem.X = cpp.Geometry.Outline.StartPoint.X;
                            dataItem.Y = cpp.Geometry.Outline.StartPoint.Y;

                            var region = cpp.Geometry.Clone() as CI.Geometry2D.IRegion2D;
                            dataItem.CrossSection = factory.CreateRegionSection(cpp.Material, region, -dataItem.X, -dataItem.Y, 0d, -1);
                            dataItem.CrossSection.Name = string.Format(ParameterKeys.GetParameterKey(24953), cpp.GetId());
                            dataItem.Name = string.Format(ParameterKeys.GetParameterKey(24953), cpp.GetId());
                            dataItem.ComponentId = cpp.GetId();
                            dataItem.Phase = cpp.GetPhase();
                            // Neighbour ids are computed from the id and the component count. For
                            // example, ids 1, 2, 3 get next 2, 3, 0 and previous 0, 1, 2, so 0
                            // closes the chain at both ends.
                            dataItem.NextComponentId = cpp.GetId() == conv.GetComponents().Count ? 0 : cpp.GetId() + 1;
                            dataItem.PreviousComponentId = cpp.GetId() - 1;

                            // Entries are keyed by component id, which the renumbering above keeps
                            // unique.
                            gcssComponents.Components.Add(cpp.GetId(), dataItem);
                        }

                        conv.SetAttribute(gcssComponents);
                    }
                }
            }

            return true;
        }
    }
}
