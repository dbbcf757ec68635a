/*
 * Turns parametric cross-section records into composite-beam and trapezoid cross-section objects,
 * as part of the partial ObjectsFactory class. Each converter reads a fixed list of numbers from
 * the CrossSectionParameter by key through ShippingCalculator.ReadDouble. It then passes them by
 * position, with the CssFactory, to one builder's Create. The composite converters also resolve a
 * second material: they fetch a reference element under one key and pass it, with the creator,
 * model, reference map and messages, to SingletonHolder1372.GetMaterial under that same key, so
 * the fetch must come first. Every builder call ends with an id built from the source parameter by
 * SingletonHolder0418.CreateParameterId.
 */
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Message;
using Singletons;
namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        /// <summary>
        /// Converts the composite beam rres t 1.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="openModel">The open model.</param>
        /// <param name="refMap">The reference map.</param>
        /// <param name="messages">The messages.</param>
        /// <param name="myCssFactory">My CSS factory.</param>
        /// <param name="openObj1">The open object1.</param>
        /// <param name="material">The material.</param>
        /// <returns>CI.StructModel.Libraries.CrossSection.ICrossSection.</returns>
        private ICrossSection ConvertCompositeBeamRResT1(
          StructuralModelCreator creator,
          OpenModel openModel,
          ReferenceElementMap refMap,
          OpenMessages messages,
          CssFactory myCssFactory,
          CrossSectionParameter openObj1,
          IMaterial material)
        {
            // Values are read by key but passed to the builder only by position. The order of
            // these eleven reads must therefore match the parameter order of
            // CompositeRResT1CssBuilder.Create. Inserting or moving one read shifts every later
            // argument, and because all of them are doubles the shift still compiles.
            double modelValue1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7486));
            double modelValue2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7508));
            double modelValue3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46790));
            double modelValue4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46543));
            double modelValue5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46550));
            double modelValue6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
            double modelValue7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
            double modelValue8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46560));
            double modelValue9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46581));
            double modelValue10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46567));
            double modelValue11 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
            // The reference element is looked up before the material because GetMaterial takes it
            // as an argument. Both calls use the same key, so the second material comes from
            // whatever openObj1 holds under that key.
            ReferenceElement refObj1 = StaticHolder1022.GetReferenceElement(openObj1, ParameterKeys.GetParameterKey(46750));
            // The as cast gives null instead of throwing when GetMaterial returns something that
            // is not an IMaterial, so matObj can reach the builder as null.
            IMaterial matObj = SingletonHolder1372.GetMaterial(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), refObj1, openModel, refMap, messages) as IMaterial;
            // material is the one the caller handed in and matObj the one resolved just above, and
            // the builder gets both. They are followed by the literals 1 and 2, which every
            // composite converter in this file passes unchanged, and an id made from openObj1.
            return CompositeRResT1CssBuilder.Create(myCssFactory, modelValue1, modelValue2, modelValue3, modelValue4, modelValue5, modelValue6, modelValue7, modelValue8, modelValue9, modelValue10, modelValue11, material, matObj, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
        }

        /// <summary>
        /// Converts the composite beam rres t.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="openModel">The open model.</param>
        /// <param name="refMap">The reference map.</param>
        /// <param name="messages">The messages.</param>
        /// <param name="myCssFactory">My CSS factory.</param>
        /// <param name="openObj1">The open object1.</param>
        /// <param name="material">The material.</param>
        /// <returns>CI.StructModel.Libraries.CrossSection.ICrossSection.</returns>
        private ICrossSection ConvertCompositeBeamRResT(
          StructuralModelCreator creator,
          OpenModel openModel,
          ReferenceElementMap refMap,
          OpenMessages messages,
          CssFactory myCssFactory,
          CrossSectionParameter openObj1,
          IMaterial material)
        {
            // Reads the same eleven keys in the same order as ConvertCompositeBeamRResT1. The two
            // methods differ only in the builder they call and in the order of the first two
            // arguments.
            double modelValue1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7486));
            double modelValue2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7508));
            double modelValue3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46790));
            double modelValue4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46543));
            double modelValue5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46550));
            double modelValue6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
            double modelValue7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
            double modelValue8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46560));
            double modelValue9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46581));
            double modelValue10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46567));
            double modelValue11 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
            // Same reference-then-material sequence as the other composite converters, keyed on
            // the same parameter.
            ReferenceElement refObj1 = StaticHolder1022.GetReferenceElement(openObj1, ParameterKeys.GetParameterKey(46750));
            IMaterial matObj = SingletonHolder1372.GetMaterial(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), refObj1, openModel, refMap, messages) as IMaterial;
            // Unlike ConvertCompositeBeamRResT1, the value read with the second key goes before
            // the value read with the first, so StaticHolder051.Create receives (modelValue2,
            // modelValue1, modelValue3, ...). Editing either method by copying from the other
            // would silently change this order.
            return StaticHolder051.Create(myCssFactory, modelValue2, modelValue1, modelValue3, modelValue4, modelValue5, modelValue6, modelValue7, modelValue8, modelValue9, modelValue10, modelValue11, material, matObj, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
        }

        /// <summary>
        /// Converts the composite beam plate.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="openModel">The open model.</param>
        /// <param name="refMap">The reference map.</param>
        /// <param name="messages">The messages.</param>
        /// <param name="myCssFactory">My CSS factory.</param>
        /// <param name="openObj1">The open object1.</param>
        /// <param name="material">The material.</param>
        /// <returns>CI.StructModel.Libraries.CrossSection.ICrossSection.</returns>
        private ICrossSection ConvertCompositeBeamPlate(
          StructuralModelCreator creator,
          OpenModel openModel,
          ReferenceElementMap refMap,
          OpenMessages messages,
          CssFactory myCssFactory,
          CrossSectionParameter openObj1,
          IMaterial material)
        {
            // Only three values are read, and all three keys also appear in the RResT converters.
            // The third key here is the one those methods read into modelValue6.
            double modelValue1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7486));
            double modelValue2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7508));
            double modelValue3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
            ReferenceElement refObj1 = StaticHolder1022.GetReferenceElement(openObj1, ParameterKeys.GetParameterKey(46750));
            // The second material is resolved even for this three-value section, so the creator,
            // model, reference map and messages are needed here just as in the longer converters.
            IMaterial matObj = SingletonHolder1372.GetMaterial(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), refObj1, openModel, refMap, messages) as IMaterial;
            // StaticHolder41.Create takes the three values in the order they were read, then the
            // same material pair, the literals 1 and 2, and the id from openObj1.
            return StaticHolder41.Create(myCssFactory, modelValue1, modelValue2, modelValue3, material, matObj, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
        }

        /// <summary>
        /// Converts the composite beam l left.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="openModel">The open model.</param>
        /// <param name="refMap">The reference map.</param>
        /// <param name="messages">The messages.</param>
        /// <param name="myCssFactory">My CSS factory.</param>
        /// <param name="openObj1">The open object1.</param>
        /// <param name="material">The material.</param>
        /// <returns>CI.StructModel.Libraries.CrossSection.ICrossSection.</returns>
        private ICrossSection ConvertCompositeBeamLLeft(
          StructuralModelCreator creator,
          OpenModel openModel,
          ReferenceElementMap refMap,
          OpenMessages messages,
          CssFactory myCssFactory,
          CrossSectionParameter openObj1,
          IMaterial material)
        {
            // Seven values, in the order CompositeLLeftCssBuilder.Create expects. Of these keys,
            // the second, fourth, sixth and seventh also appear in the RResT converters, while the
            // others come from a different set.
            double modelValue1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double modelValue2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7508));
            double modelValue3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46517));
            double modelValue4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
            double modelValue5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46538));
            double modelValue6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46550));
            double modelValue7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
            ReferenceElement refObj1 = StaticHolder1022.GetReferenceElement(openObj1, ParameterKeys.GetParameterKey(46750));
            // As in every composite converter, matObj may be null after the as cast if the
            // resolved object is not an IMaterial.
            IMaterial matObj = SingletonHolder1372.GetMaterial(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), refObj1, openModel, refMap, messages) as IMaterial;
            // Arguments follow the reading order exactly, modelValue1 through modelValue7, with no
            // reordering as in ConvertCompositeBeamRResT.
            return CompositeLLeftCssBuilder.Create(myCssFactory, modelValue1, modelValue2, modelValue3, modelValue4, modelValue5, modelValue6, modelValue7, material, matObj, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
        }

        /// <summary>
        /// Converts the composite beam igen t.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="openModel">The open model.</param>
        /// <param name="refMap">The reference map.</param>
        /// <param name="messages">The messages.</param>
        /// <param name="myCssFactory">My CSS factory.</param>
        /// <param name="openObj1">The open object1.</param>
        /// <param name="material">The material.</param>
        /// <returns>CI.StructModel.Libraries.CrossSection.ICrossSection.</returns>
        private ICrossSection ConvertCompositeBeamIgenT(
          StructuralModelCreator creator,
          OpenModel openModel,
          ReferenceElementMap refMap,
          OpenMessages messages,
          CssFactory myCssFactory,
          CrossSectionParameter openObj1,
          IMaterial material)
        {
            // Thirteen values, the longest list in this file. The reads are not sorted by key, and
            // the position rather than the key decides which builder parameter each value fills;
            // for example, the key read first by ConvertCompositeBeamLLeft is read fourth here.
            double modelValue1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
            double modelValue2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
            double modelValue3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46588));
            double modelValue4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double modelValue5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
            double modelValue6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46632));
            double modelValue7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
            double modelValue8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46641));
            double modelValue9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
            double modelValue10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
            double modelValue11 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
            double modelValue12 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46550));
            double modelValue13 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46538));
            // The reference element is fetched under the same key that GetMaterial receives on the
            // next line, which keeps the two lookups consistent.
            ReferenceElement refObj1 = StaticHolder1022.GetReferenceElement(openObj1, ParameterKeys.GetParameterKey(46750));
            IMaterial matObj = SingletonHolder1372.GetMaterial(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), refObj1, openModel, refMap, messages) as IMaterial;
            // SingletonHolder1179.Create takes the thirteen doubles in reading order before the
            // material pair. Swapping two of them still compiles and puts each value in the
            // other's slot, so any edit to the reads must be mirrored in this argument list.
            return SingletonHolder1179.Create(myCssFactory, modelValue1, modelValue2, modelValue3, modelValue4, modelValue5, modelValue6, modelValue7, modelValue8, modelValue9, modelValue10, modelValue11, modelValue12, modelValue13, material, matObj, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
        }

        /// <summary>
        /// Converts the composite beam box1.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="openModel">The open model.</param>
        /// <param name="refMap">The reference map.</param>
        /// <param name="messages">The messages.</param>
        /// <param name="myCssFactory">My CSS factory.</param>
        /// <param name="openObj1">The open object1.</param>
        /// <param name="material">The material.</param>
        /// <returns>CI.StructModel.Libraries.CrossSection.ICrossSection.</returns>
        private ICrossSection ConvertCompositeBeamBox1(
          StructuralModelCreator creator,
          OpenModel openModel,
          ReferenceElementMap refMap,
          OpenMessages messages,
          CssFactory myCssFactory,
          CrossSectionParameter openObj1,
          IMaterial material)
        {
            // Reads twelve values. Apart from the sixth key, which ConvertCompositeBeamBox does
            // not read, the keys and their order match that method exactly.
            double modelValue1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double modelValue2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46517));
            double modelValue3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46524));
            double modelValue4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
            double modelValue5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
            double modelValue6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46685));
            double modelValue7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46680));
            double modelValue8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46694));
            double modelValue9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7530));
            double modelValue10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46668));
            double modelValue11 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(30220));
            double modelValue12 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46597));
            // Same reference element lookup as every composite converter in this file; it must
            // stay ahead of GetMaterial.
            ReferenceElement refObj1 = StaticHolder1022.GetReferenceElement(openObj1, ParameterKeys.GetParameterKey(46750));
            IMaterial matObj = SingletonHolder1372.GetMaterial(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), refObj1, openModel, refMap, messages) as IMaterial;
            // SchemaValidator.Create is used here as the cross-section builder. It receives the
            // twelve values in reading order and the same trailing arguments as the other
            // composite converters.
            return SchemaValidator.Create(myCssFactory, modelValue1, modelValue2, modelValue3, modelValue4, modelValue5, modelValue6, modelValue7, modelValue8, modelValue9, modelValue10, modelValue11, modelValue12, material, matObj, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
        }

        /// <summary>
        /// Converts the composite beam box.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="openModel">The open model.</param>
        /// <param name="refMap">The reference map.</param>
        /// <param name="messages">The messages.</param>
        /// <param name="myCssFactory">My CSS factory.</param>
        /// <param name="openObj1">The open object1.</param>
        /// <param name="material">The material.</param>
        /// <returns>CI.StructModel.Libraries.CrossSection.ICrossSection.</returns>
        private ICrossSection ConvertCompositeBeamBox(
          StructuralModelCreator creator,
          OpenModel openModel,
          ReferenceElementMap refMap,
          OpenMessages messages,
          CssFactory myCssFactory,
          CrossSectionParameter openObj1,
          IMaterial material)
        {
            // The keys match ConvertCompositeBeamBox1 minus its sixth read. From modelValue6 on,
            // each variable here holds the value that Box1 keeps one number higher; for example,
            // the key read into modelValue6 here is read into modelValue7 there.
            double modelValue1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
            double modelValue2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46517));
            double modelValue3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46524));
            double modelValue4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
            double modelValue5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
            double modelValue6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46680));
            double modelValue7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46694));
            double modelValue8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7530));
            double modelValue9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46668));
            double modelValue10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(30220));
            double modelValue11 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46597));
            // Identical material resolution to ConvertCompositeBeamBox1, so both box variants end
            // up with the same second material for the same source parameter.
            ReferenceElement refObj1 = StaticHolder1022.GetReferenceElement(openObj1, ParameterKeys.GetParameterKey(46750));
            IMaterial matObj = SingletonHolder1372.GetMaterial(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), refObj1, openModel, refMap, messages) as IMaterial;
            // SingletonHolder0186.Create takes eleven doubles where the Box1 builder takes twelve.
            // Moving a read between the two methods without adjusting the builder call would
            // misalign every later argument.
            return SingletonHolder0186.Create(myCssFactory, modelValue1, modelValue2, modelValue3, modelValue4, modelValue5, modelValue6, modelValue7, modelValue8, modelValue9, modelValue10, modelValue11, material, matObj, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
        }

        /// <summary>
        /// Converts the trapezoid.
        /// </summary>
        /// <param name="myCssFactory">My CSS factory.</param>
        /// <param name="openObj1">The open object1.</param>
        /// <param name="material">The material.</param>
        /// <returns>CI.StructModel.Libraries.CrossSection.ICrossSection.</returns>
        private static ICrossSection ConvertTrapezoid(
          CssFactory myCssFactory,
          CrossSectionParameter openObj1,
          IMaterial material)
        {
            // Static and independent of model context: no reference element or second material is
            // resolved, and no creator, model, map or messages are needed. The only inputs are the
            // factory, the parameter record and the caller's material.
            double modelValue1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46036));
            double modelValue2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46797));
            double modelValue3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46814));
            // The first value read is passed last, so InstanceHolder11910.Create receives
            // (modelValue2, modelValue3, modelValue1). Reordering the reads without changing this
            // call would move each value into a different slot. Unlike the composite builders,
            // this call takes only the caller's material and the id, without the literals 1 and 2.
            return InstanceHolder11910.Create(myCssFactory, modelValue2, modelValue3, modelValue1, material, SingletonHolder0418.CreateParameterId(openObj1));
        }
    }
}
