/*
 * Converts parametric beam cross-section definitions from an open-model CrossSectionParameter into
 * library cross-section objects built through a CssFactory. Each converter reads a fixed set of
 * numeric values from the parameter object with ShippingCalculator.ReadDouble, one per key from
 * ParameterKeys.GetParameterKey. It then hands them, with the material, to a shape-specific
 * CreateParameterId helper. The factory comes first in that call, and the result of
 * SingletonHolder0418.CreateParameterId(openObj1) is always last. The two composite converters
 * also resolve a second material from the model before building the section, which is why they
 * need the creator, model, reference map and message sink and are instance methods.
 */
using CI.Common.StructuralModel;
using CI.Material;
using CI.Material.Metal;
using CI.ModelLib;
using CI.ModelLib.Types;
using CI.ModelLib.Types.StructuralElements;
using CI.Result;
using CI.StructModel.Libraries;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.LocalSystem2;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.SectionStiffness;
using CI.StructModel.Libraries.SectionType;
using Singletons;
using ISectionType = CI.StructModel.Libraries.SectionType.ISectionType;
using ReferenceElement = SyneLin.OpenModel.ReferenceElement;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        /// <summary>
        /// Reads seven values from openObj1 and returns whatever
        /// SingletonHolder011.CreateParameterId builds from them, with no check of the result. The
        /// caller must supply the factory, the parameter object and the material; none of them are
        /// validated here.
        /// </summary>
        private static CI.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeIrevDegen(CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            // The values are passed to the builder in the same order they are read. Reordering
            // these reads without reordering the call's arguments would silently change which
            // value lands in which builder slot.
            double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
            double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
            double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46588));
            double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7508));
            double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46632));
            double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46641));

            // Argument order is positional: factory, the seven dimensions, material, then the id
            // from SingletonHolder0418 derived from the same parameter object.
            CI.StructModel.Libraries.CrossSection.ICrossSection CS = SingletonHolder011.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, material, SingletonHolder0418.CreateParameterId(openObj1));
            return CS;
        }

        /// <summary>
        /// Builds a section from eight values through Sentinel1452. It shares most keys with
        /// ConvertBeamShapeTrevChamferHaunchS but also reads key 46616.
        /// </summary>
        private static CI.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeTrevChamferHaunchD(CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            // The read order here is not the call order: dimension7 (key 46657) is read seventh
            // but passed third, right after dimension2.
            double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
            double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46616));
            double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
            double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46648));
            double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46648));
            double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46657));
            double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7508));

            // Argument order is factory, dimension1, dimension2, dimension7, dimension3 through
            // dimension6, dimension8, material, id. Keep this mapping if reads are added or
            // removed.
            CI.StructModel.Libraries.CrossSection.ICrossSection CS = Sentinel1452.CreateParameterId(myCssFactory, dimension1, dimension2, dimension7, dimension3, dimension4, dimension5, dimension6, dimension8, material, SingletonHolder0418.CreateParameterId(openObj1));
            return CS;
        }

        /// <summary>
        /// Builds a section from seven values through InstanceHolder1188. The key set matches
        /// ConvertBeamShapeTrevChamferHaunchD without 46616.
        /// </summary>
        private static CI.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeTrevChamferHaunchS(CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            // Unlike the D variant, every value here is passed in exactly the order it is read.
            double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
            double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
            double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46648));
            double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46648));
            double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46657));
            double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7508));

            // Factory, seven dimensions in read order, material, then the parameter id.
            CI.StructModel.Libraries.CrossSection.ICrossSection CS = InstanceHolder1188.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, material, SingletonHolder0418.CreateParameterId(openObj1));
            return CS;
        }

        /// <summary>
        /// Builds a section from eleven values through SingletonHolder13913. It reads every key
        /// that ConvertBeamShapeBox reads plus key 46685.
        /// </summary>
        private static CI.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeBox1(CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            // The first eight keys and the last two match ConvertBeamShapeBox; only dimension9
            // (key 46685) is extra.
            double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46517));
            double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46524));
            double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
            double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7530));
            double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46668));
            double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
            double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46680));
            double dimension9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46685));
            double dimension10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46694));
            double dimension11 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(30220));

            // dimension9 (key 46685) is passed before dimension8 (key 46680), so the builder sees
            // them swapped relative to the read order. Keep this when editing.
            CI.StructModel.Libraries.CrossSection.ICrossSection CS = SingletonHolder13913.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, dimension9, dimension8, dimension10, dimension11, material, SingletonHolder0418.CreateParameterId(openObj1));
            return CS;
        }

        /// <summary>
        /// Builds a section from ten values through SharedHolder1092. The keys are the same as
        /// ConvertBeamShapeBox1 without 46685, and all values are passed in read order.
        /// </summary>
        private static CI.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeBox(CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            // dimension9 here reads key 46694, which is dimension10 in ConvertBeamShapeBox1, so
            // the same local name refers to a different key in the two methods.
            double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46517));
            double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46524));
            double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
            double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7530));
            double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46668));
            double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
            double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46680));
            double dimension9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46694));
            double dimension10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(30220));

            // Factory, ten dimensions in read order, material, then the parameter id.
            CI.StructModel.Libraries.CrossSection.ICrossSection CS = SharedHolder1092.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, dimension8, dimension9, dimension10, material, SingletonHolder0418.CreateParameterId(openObj1));
            return CS;
        }

        /// <summary>
        /// Builds a section from five values through SingletonHolder03510. It is the smallest
        /// converter in this file.
        /// </summary>
        private static CI.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeRevU(CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            // The first two keys, 7508 and 7486, also appear in other converters here; the
            // remaining three are read only by this method.
            double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7508));
            double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7486));
            double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46701));
            double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46706));
            double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46711));

            // Factory, five dimensions in read order, material, then the parameter id.
            CI.StructModel.Libraries.CrossSection.ICrossSection CS = SingletonHolder03510.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, material, SingletonHolder0418.CreateParameterId(openObj1));
            return CS;
        }

        /// <summary>
        /// Builds a section from ten values through InstanceHolder0853, passing them in read order.
        /// </summary>
        private static CI.StructModel.Libraries.CrossSection.ICrossSection ConvertBeamShapeIHaunchChamferAssym(CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            // The first keys overlap with ConvertBeamShapeIrevDegen's (46609, 46625, 46588, 46507,
            // 7508, 46632), but they are read in a different sequence, so dimension numbers do not
            // line up between the two methods.
            double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
            double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
            double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46588));
            double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46716));
            double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7508));
            double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46632));
            double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
            double dimension9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46723));
            double dimension10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46732));

            // Factory, ten dimensions in read order, material, then the parameter id.
            CI.StructModel.Libraries.CrossSection.ICrossSection CS = InstanceHolder0853.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, dimension8, dimension9, dimension10, material, SingletonHolder0418.CreateParameterId(openObj1));
            return CS;
        }

        /// <summary>
        /// Builds a composite section from two materials: the material passed in, plus a second one
        /// resolved from the parameter object under key 46750. It is an instance method because the
        /// resolver is given this. The creator, openModel, refMap and messages are used only for
        /// that resolution.
        /// </summary>
        private CI.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamShapeTT(StructuralModelCreator creator, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            // Nine values are read here and passed in read order to InstanceHolder072.
            double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46716));
            double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46741));
            double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(30086));
            double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46680));
            double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
            double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
            double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7486));
            double dimension9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));

            // Reads a reference element from the parameter object under key 46750, the same key
            // that is passed to the material resolver on the next line.
            ReferenceElement mSteel = StaticHolder1022.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46750));
            // Resolves the reference into a material with the given model, map and message sink.
            // The as-cast yields null rather than throwing if the resolved object is not an
            // IMaterial. That null is passed on to the section builder unchanged.
            CI.StructModel.Libraries.Material.IMaterial mS = SingletonHolder1372.ReadDouble(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), mSteel, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;

            // After the dimensions come the incoming material, then the resolved mS, then the
            // literal arguments 1 and 2, then the parameter id. Swapping material and mS would
            // swap the two materials' roles in the built section.
            CI.StructModel.Libraries.CrossSection.ICrossSection CS = InstanceHolder072.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, dimension8, dimension9, material, mS, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
            return CS;
        }

        /// <summary>
        /// Builds a composite section from thirteen values and two materials through Holder0705.
        /// The second material is resolved the same way as in ConvertCompositeBeamShapeTT.
        /// </summary>
        private CI.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamTrevT(StructuralModelCreator creator, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            // All thirteen values are passed in read order. Keys 46507, 46512 and 46555 are also
            // read by ConvertCompositeBeamShapeTT, but at different positions.
            double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
            double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46616));
            double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46657));
            double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
            double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46648));
            double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46769));
            double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
            double dimension9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
            double dimension10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46550));
            double dimension11 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46538));
            double dimension12 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
            double dimension13 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));

            // The same two-step resolution as in ConvertCompositeBeamShapeTT: fetch the reference
            // under key 46750, then resolve it. A non-material result becomes null through the
            // as-cast.
            ReferenceElement mSteel = StaticHolder1022.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46750));
            CI.StructModel.Libraries.Material.IMaterial mS = SingletonHolder1372.ReadDouble(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), mSteel, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;

            // Same trailing order as the TT converter: incoming material, resolved mS, the
            // literals 1 and 2, then the parameter id from SingletonHolder0418.
            CI.StructModel.Libraries.CrossSection.ICrossSection CS = Holder0705.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, dimension8, dimension9, dimension10, dimension11, dimension12, dimension13, material, mS, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
            return CS;
        }
    }
}
