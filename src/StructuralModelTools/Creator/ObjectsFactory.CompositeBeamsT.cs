/*
 * Turns a CrossSectionParameter into an ICrossSection for eight shape variants, each handled by
 * its own private converter. A converter reads a fixed list of double values by keys obtained from
 * ParameterKeys.GetParameterKey, resolves a second material through a ReferenceElement stored
 * under key 46750, and hands the values and both materials to a variant-specific builder along
 * with myCssFactory. The converters keep no state of their own. Only the material lookup uses
 * creator, openModel, refMap, messages and this instance. In each converter the reference is read
 * first, because the lookup takes it as an argument.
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
		//convert CompositeBeamTrevResR1
		private ICrossSection ConvertCompositeBeamTrevResR1(
			StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap,
			OpenMessages messages, CssFactory myCssFactory, CrossSectionParameter openObj1,
			IMaterial material)
		{
			// Each value is fetched by its own key, and the local's number fixes its position in
			// the builder call, so changing a key here changes what the builder receives in that
			// slot.
			double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
			double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46616));
			double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
			double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46588));
			double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46602));
			double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46597));
			// The reference under key 46750 is read with StaticHolder1022 and kept in a local so
			// it can be handed to the lookup on the next line; the two lines cannot swap, since
			// rcRef would not yet exist.
			ReferenceElement rcRef = StaticHolder1022.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46750));
			// The lookup gets the same key plus the reference, model, map and message sink. Its
			// result is cast with as, so anything that is not an IMaterial reaches the builder as
			// null rather than throwing.
			IMaterial rcMat = SingletonHolder1372.ReadDouble(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), rcRef, openModel, refMap, messages) as IMaterial;
			// Arguments follow reading order: eight values, the caller's material, then rcMat.
			// Every converter here passes the same literals 1 and 2 and the same openObj1-derived
			// identifier from SingletonHolder0418 in the last three places.
			return SingletonHolder1105.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, dimension8, material, rcMat, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		//convert CompositeBeamTrevResR
		private ICrossSection ConvertCompositeBeamTrevResR(
			StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap,
			OpenMessages messages, CssFactory myCssFactory, CrossSectionParameter openObj1,
			IMaterial material)
		{
			// Unlike ConvertCompositeBeamTrevResR1, this converter does not read keys 46616, 46602
			// and 46597, and it adds 46632, 46555, 46641, 7511 and 45937, giving ten values.
			double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
			double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
			double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46588));
			double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46632));
			double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46641));
			// Keys 7511 and 45937 close the value list here and in four other converters, just
			// before the material arguments.
			double dimension9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			double dimension10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
			ReferenceElement rcRef = StaticHolder1022.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46750));
			IMaterial rcMat = SingletonHolder1372.ReadDouble(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), rcRef, openModel, refMap, messages) as IMaterial;
			// Holder1024 takes the ten doubles in reading order. Because all of them are plain
			// doubles, a swap of two arguments would still compile and silently feed a value into
			// the wrong parameter.
			return Holder1024.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, dimension8, dimension9, dimension10, material, rcMat, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		//convert CompositeBeamTrevResI1
		private ICrossSection ConvertCompositeBeamTrevResI1(
			StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap,
			OpenMessages messages, CssFactory myCssFactory, CrossSectionParameter openObj1,
			IMaterial material)
		{
			// Eleven values are read, but they are not passed in reading order; the builder call
			// below reorders one of them.
			double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
			double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46616));
			double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
			double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46648));
			double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46769));
			double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			// dimension7 (key 46657) is read seventh but passed third, right after dimension2.
			// Renumbering these locals without checking the call would shift a value into the
			// wrong slot.
			double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46657));
			double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			double dimension9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			double dimension10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			double dimension11 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
			ReferenceElement rcRef = StaticHolder1022.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46750));
			IMaterial rcMat = SingletonHolder1372.ReadDouble(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), rcRef, openModel, refMap, messages) as IMaterial;
			// Traced argument order: 46609, 46616, 46657, 46625, 46648, 46769, 46507, 46512,
			// 46555, 7511, 45937, then the two materials. This positional mapping is the only link
			// between keys and SingletonHolder1112's parameters.
			return SingletonHolder1112.CreateParameterId(myCssFactory, dimension1, dimension2, dimension7, dimension3, dimension4, dimension5, dimension6, dimension8, dimension9, dimension10, dimension11, material, rcMat, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		//convert CompositeBeamTrevResI
		private ICrossSection ConvertCompositeBeamTrevResI(
			StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap,
			OpenMessages messages, CssFactory myCssFactory, CrossSectionParameter openObj1,
			IMaterial material)
		{
			// Reads exactly the same eleven keys in the same order as
			// ConvertCompositeBeamTrevResI1, so a key changed in one converter is not picked up by
			// the other.
			double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
			double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46616));
			double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
			double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46648));
			double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46769));
			double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46657));
			double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			double dimension9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			double dimension10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			double dimension11 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
			// Material resolution is written out identically in all eight converters, so a change
			// to how key 46750 is resolved must be repeated in each.
			ReferenceElement rcRef = StaticHolder1022.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46750));
			IMaterial rcMat = SingletonHolder1372.ReadDouble(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), rcRef, openModel, refMap, messages) as IMaterial;
			// The argument list matches ConvertCompositeBeamTrevResI1 one for one, including
			// dimension7 in third place. Only the builder, SelfInstanceHolder040, differs.
			return SelfInstanceHolder040.CreateParameterId(myCssFactory, dimension1, dimension2, dimension7, dimension3, dimension4, dimension5, dimension6, dimension8, dimension9, dimension10, dimension11, material, rcMat, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		//convert CompositeBeamTrev
		private ICrossSection ConvertCompositeBeamTrev(
			StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap,
			OpenMessages messages, CssFactory myCssFactory, CrossSectionParameter openObj1,
			IMaterial material)
		{
			// Close to ConvertCompositeBeamTrevResI but without key 46616. The values up to 46555
			// therefore sit one place earlier, and key 46574 fills the ninth place.
			double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
			double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
			double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46648));
			double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46769));
			double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46657));
			double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			// Key 46574 is read only by this converter.
			double dimension9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46574));
			double dimension10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			double dimension11 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
			ReferenceElement rcRef = StaticHolder1022.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46750));
			IMaterial rcMat = SingletonHolder1372.ReadDouble(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), rcRef, openModel, refMap, messages) as IMaterial;
			// Unlike the two previous converters, this one passes the values to Marker122 in
			// reading order, so 46657 arrives sixth, not third.
			return Marker122.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, dimension8, dimension9, dimension10, dimension11, material, rcMat, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		//convert CompositeBeamTresT
		private ICrossSection ConvertCompositeBeamTresT(
			StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap,
			OpenMessages messages, CssFactory myCssFactory, CrossSectionParameter openObj1,
			IMaterial material)
		{
			// Seven values are read. Keys 46716, 46680, 46673 and 30268 are read nowhere else in
			// this file, and neither 7511 nor 45937 is read here.
			double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46716));
			double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46680));
			double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
			// Key 30268 comes from a different numeric range than its neighbours but goes through
			// the same ReadDouble call.
			double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(30268));
			double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			ReferenceElement rcRef = StaticHolder1022.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46750));
			IMaterial rcMat = SingletonHolder1372.ReadDouble(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), rcRef, openModel, refMap, messages) as IMaterial;
			// SingletonHolder0698 gets the seven values in reading order, then the same material,
			// literal and identifier tail as the other converters.
			return SingletonHolder0698.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, material, rcMat, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		//convert CompositeBeamTrapezoid
		private ICrossSection ConvertCompositeBeamTrapezoid(
			StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap,
			OpenMessages messages, CssFactory myCssFactory, CrossSectionParameter openObj1,
			IMaterial material)
		{
			// This is the shortest list, with six values. Keys 30235 and 46778 are read only here,
			// while 46512, 46555, 7511 and 45937 are shared with other converters.
			double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(30235));
			double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46778));
			double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
			ReferenceElement rcRef = StaticHolder1022.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46750));
			IMaterial rcMat = SingletonHolder1372.ReadDouble(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), rcRef, openModel, refMap, messages) as IMaterial;
			// InstanceHolder1157 receives the six values in reading order, ahead of the two
			// materials.
			return InstanceHolder1157.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, material, rcMat, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		//convert CompositeBeamTLeft
		private ICrossSection ConvertCompositeBeamTLeft(
			StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap,
			OpenMessages messages, CssFactory myCssFactory, CrossSectionParameter openObj1,
			IMaterial material)
		{
			// Ten values are read. Keys 7508, 46517, 46524, 46783, 46550 and 46790 are read only
			// by this converter.
			double dimension1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			double dimension2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7508));
			double dimension3 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			double dimension4 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46517));
			double dimension5 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46524));
			double dimension6 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46783));
			double dimension7 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46550));
			double dimension8 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			// Key 46790 comes just before 7511, and 45937 is not read, so the list ends at
			// dimension10.
			double dimension9 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46790));
			double dimension10 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			ReferenceElement rcRef = StaticHolder1022.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46750));
			IMaterial rcMat = SingletonHolder1372.ReadDouble(this, creator, openObj1, ParameterKeys.GetParameterKey(46750), rcRef, openModel, refMap, messages) as IMaterial;
			// InstanceHolder0613 gets the ten values in reading order before the two materials,
			// the literals 1 and 2, and the identifier built from openObj1.
			return InstanceHolder0613.CreateParameterId(myCssFactory, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, dimension8, dimension9, dimension10, material, rcMat, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}
	}
}
