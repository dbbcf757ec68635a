/*
 * Builds composite-beam cross-sections for the structural model from open-model cross-section
 * parameters, with one private method per shape variant. Each method reads its dimensions from the
 * parameter object with ShippingCalculator.ReadDouble, using keys from
 * ParameterKeys.GetParameterKey. It then gets the reference element stored under key 46750 and
 * turns it into the concrete material through ConvertReferenceElement, passing along the creator,
 * model, reference map and message sink. The read values, the caller's material, the concrete
 * material, the constants 1 and 2 and an id from SingletonHolder0418.CreateParameterId go by
 * position to a CssFactory method, and its result is returned. The methods share no state beyond
 * their arguments.
 */
namespace StructuralModelTools.Creator
{
	using CI.CrossSection;
	using CI.CrossSection.CompositeBeam;
	using CI.Geometry3D;
	using CI.StructModel.Libraries.CrossSection;
	using CI.StructModel.Libraries.Loading;
	using CI.StructModel.Libraries.Material;

	using SyneLin.OpenModel;
	using SyneLin.OpenModel.CrossSection;
	using SyneLin.OpenModel.Loading;
	using SyneLin.OpenModel.Material;
	using SyneLin.OpenModel.Loading;


	using SyneLin.OpenModel.CrossSection;
	using StructuralModelTools.Creator.Extensions;
	using Singletons;

	using IOAlias = SyneLin.OpenModel;
	using LoadPatternTypeAlias = CI.StructModel.Libraries.Loading.LoadPatternType;
	using CMAlias = CI.StructModel.Libraries.CrossSection;
	using CI.StructModel.Libraries.Material;

	public partial class ObjectsFactory
	{
		#region Composite Beam ICrossSection factory methods
		/// <summary>
		/// Reads fifteen dimension values and passes them to CreateShapeIT. Instead of the single
		/// bottom chamfer read under key 46641 in ConvertCompositeBeamShapeIT, it reads two, under
		/// 46723 and 46732. Its factory call therefore has one more leading double than the call in
		/// ConvertCompositeBeamShapeIT.
		/// </summary>
		private CMAlias.ICrossSection ConvertCompositeBeamShapeITAssym(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, CMAlias.CssFactory myCssFactory, CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
		{
			// Key 46625 is read alongside 46609 in every I-shaped variant here, giving two bottom
			// flange widths that are passed first and second.
			var bottomFlangeWidth1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
			var bottomFlangeWidth2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
			var bottomFlangeThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46588));
			var topFlangeWidth = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			var topFlangeThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			var webHeight = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46632));
			var webThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
			// These two chamfer values take the place of the single bottom chamfer read in the
			// non-Assym variants and are passed next to each other, after the web thickness.
			var chamferOfBottomFlangeAndWeb1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46723));
			var chamferOfBottomFlangeAndWeb2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46732));
			var chamferOfWebAndTopFlange = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46716));
			var widthOfCantilever = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			var concreteWebWidth = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			var concreteWebHeight = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
			// Reinforcement position and area are read here and passed as position then area,
			// which is the opposite order from ConvertCompositeBeamRT.
			var reinfPosZ = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46550));
			var reinfArea = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46538));
			// The explicit cast throws InvalidCastException if the stored value is of another
			// type, while a null value passes through as null.
			var concreteReferenceElement = (ReferenceElement)openObj1.GetSectionValue(ParameterKeys.GetParameterKey(46750));

			// The as cast gives a null concreteMaterial, not an exception, when the conversion
			// result does not implement IMaterial. The factory receives that null unchanged.
			var concreteMaterial = ConvertReferenceElement(creator, openObj1, ParameterKeys.GetParameterKey(46750), concreteReferenceElement, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;
			// Arguments are positional, so their order must match the CreateShapeIT overload being
			// called. Here the web-to-top-flange chamfer comes fifth, right after the top flange
			// width, while ConvertCompositeBeamShapeIT passes it after the bottom chamfer.
			return myCssFactory.CreateShapeIT(bottomFlangeWidth1, bottomFlangeWidth2, bottomFlangeThickness, topFlangeWidth, chamferOfWebAndTopFlange, topFlangeThickness, webHeight, webThickness, chamferOfBottomFlangeAndWeb1, chamferOfBottomFlangeAndWeb2, widthOfCantilever, concreteWebWidth, concreteWebHeight, reinfPosZ, reinfArea, material, concreteMaterial, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		/// <summary>
		/// Reads fourteen dimension values, with one bottom chamfer and one top chamfer, plus the
		/// shared concrete reference element, and builds the section with CreateShapeIT.
		/// </summary>
		private CMAlias.ICrossSection ConvertCompositeBeamShapeIT(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, CMAlias.CssFactory myCssFactory, CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
		{
			var bottomFlangeWidth1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
			var bottomFlangeWidth2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
			var bottomFlangeThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46588));
			var topFlangeWidth = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			var topFlangeThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			var webHeight = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46632));
			var webThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
			// Key 46641 holds the single bottom chamfer used by ConvertCompositeBeamShapeIT,
			// ConvertCompositeBeamShapeIgen and ConvertCompositeBeamShapeChamf.
			var chamferOfBottomFlangeAndWeb = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46641));
			var chamferOfWebAndTopFlange = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46716));
			var widthOfCantilever = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			var concreteWebWidth = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			var concreteWebHeight = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
			var reinfPosZ = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46550));
			var reinfArea = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46538));
			var concreteReferenceElement = (ReferenceElement)openObj1.GetSectionValue(ParameterKeys.GetParameterKey(46750));

			// This runs after the reference element lookup, which supplies its element argument,
			// and before the factory call that needs its result.
			var concreteMaterial = ConvertReferenceElement(creator, openObj1, ParameterKeys.GetParameterKey(46750), concreteReferenceElement, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;

			// The order is: flange and web sizes, bottom chamfer then top chamfer, cantilever
			// width, concrete web width and height, reinforcement position and area, then the two
			// materials.
			return myCssFactory.CreateShapeIT(bottomFlangeWidth1, bottomFlangeWidth2, bottomFlangeThickness, topFlangeWidth, topFlangeThickness, webHeight, webThickness, chamferOfBottomFlangeAndWeb, chamferOfWebAndTopFlange, widthOfCantilever, concreteWebWidth, concreteWebHeight, reinfPosZ, reinfArea, material, concreteMaterial, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		/// <summary>
		/// Reads eleven dimension values, with no top chamfer and no reinforcement, and builds the
		/// section with CreateShapeIgen.
		/// </summary>
		private CMAlias.ICrossSection ConvertCompositeBeamShapeIgen(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, CMAlias.CssFactory myCssFactory, CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
		{
			var bottomFlangeWidth1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
			var bottomFlangeWidth2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
			var bottomFlangeThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46588));
			var topFlangeWidth = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			var topFlangeThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			var webHeight = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46632));
			var webThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
			var chamferOfBottomFlangeAndWeb = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46641));
			var widthOfCantilever = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			var concreteWebWidth = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			var concreteWebHeight = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
            var concreteReferenceElement = (ReferenceElement)openObj1.GetSectionValue(ParameterKeys.GetParameterKey(46750));
            
			// The as cast means a non-material result reaches CreateShapeIgen as null.
			var concreteMaterial = ConvertReferenceElement(creator, openObj1, ParameterKeys.GetParameterKey(46750), concreteReferenceElement, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;

			// Unlike the IT calls, the concrete web width and height are passed before the
			// cantilever width.
			return myCssFactory.CreateShapeIgen(bottomFlangeWidth1, bottomFlangeWidth2, bottomFlangeThickness, topFlangeWidth, topFlangeThickness, webHeight, webThickness, chamferOfBottomFlangeAndWeb, concreteWebWidth, concreteWebHeight, widthOfCantilever, material, concreteMaterial, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		/// <summary>
		/// Reads thirteen dimension values, with two bottom chamfers and one top chamfer but no
		/// reinforcement, and builds the section with CreateShapeChamf.
		/// </summary>
		private CMAlias.ICrossSection ConvertCompositeBeamShapeChamfAssym(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, CMAlias.CssFactory myCssFactory, CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
		{
			var bottomFlangeWidth1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
			var bottomFlangeWidth2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
			var bottomFlangeThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46588));
			var topFlangeWidth = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			var chamferOfWebAndTopFlange = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46716));
			var topFlangeThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			var webHeight = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46632));
			var webThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
			// The two bottom chamfer keys match those in ConvertCompositeBeamShapeITAssym.
			var chamferOfBottomFlangeAndWeb1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46723));
			var chamferOfBottomFlangeAndWeb2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46732));
			var widthOfCantilever = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			var concreteWebWidth = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			var concreteWebHeight = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
			var concreteReferenceElement = (ReferenceElement)openObj1.GetSectionValue(ParameterKeys.GetParameterKey(46750));
			var concreteMaterial = ConvertReferenceElement(creator, openObj1, ParameterKeys.GetParameterKey(46750), concreteReferenceElement, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;

			// The concrete web width and height come before the cantilever width here.
			// ConvertCompositeBeamShapeChamf passes the cantilever width first, so check the
			// callee's parameter order before copying arguments between these two methods.
			return myCssFactory.CreateShapeChamf(bottomFlangeWidth1, bottomFlangeWidth2, bottomFlangeThickness, topFlangeWidth, chamferOfWebAndTopFlange, topFlangeThickness, webHeight, webThickness, chamferOfBottomFlangeAndWeb1, chamferOfBottomFlangeAndWeb2, concreteWebWidth, concreteWebHeight, widthOfCantilever, material, concreteMaterial, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		/// <summary>
		/// Reads twelve dimension values, with one bottom chamfer and one top chamfer, and also
		/// calls CreateShapeChamf. Its call has one fewer leading double than the call in
		/// ConvertCompositeBeamShapeChamfAssym.
		/// </summary>
		private CMAlias.ICrossSection ConvertCompositeBeamShapeChamf(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, CMAlias.CssFactory myCssFactory, CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
		{
			var bottomFlangeWidth1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46609));
			var bottomFlangeWidth2 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46625));
			var bottomFlangeThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46588));
			var topFlangeWidth = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			var chamferOfWebAndTopFlange = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46716));
			var topFlangeThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			var webHeight = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46632));
			var webThickness = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46673));
			var chamferOfBottomFlangeAndWeb = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46641));
			var widthOfCantilever = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));
			var concreteWebWidth = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			var concreteWebHeight = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));
			var concreteReferenceElement = (ReferenceElement)openObj1.GetSectionValue(ParameterKeys.GetParameterKey(46750));
			// As in the other variants, a failed or non-material conversion reaches the factory as
			// a null concreteMaterial.
			var concreteMaterial = ConvertReferenceElement(creator, openObj1, ParameterKeys.GetParameterKey(46750), concreteReferenceElement, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;

			// The cantilever width is passed before the concrete web width and height, the reverse
			// of the order in ConvertCompositeBeamShapeChamfAssym.
			return myCssFactory.CreateShapeChamf(bottomFlangeWidth1, bottomFlangeWidth2, bottomFlangeThickness, topFlangeWidth, chamferOfWebAndTopFlange,
			topFlangeThickness, webHeight, webThickness, chamferOfBottomFlangeAndWeb, widthOfCantilever, concreteWebWidth, concreteWebHeight, material, concreteMaterial, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}
		
		/// <summary>
		/// Reads seven values and builds the section with CreateCsRectangularComposite. Several
		/// keys are shared with the I-shaped variants under different local names: 46507 and 46512
		/// are topFlangeWidth and topFlangeThickness there, and 7511 and 45937 are concreteWebWidth
		/// and concreteWebHeight there.
		/// </summary>
		private CMAlias.ICrossSection ConvertCompositeBeamRT(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, CMAlias.CssFactory myCssFactory, CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
		{
			var widthOfFlange = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46507));
			var thicknessOfFlange = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46512));
			var widthOfCantilever = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46555));

			// Keys 7511 and 45937 are read into the concrete web variables in the other methods.
			var widthOfWeb = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(7511));
			var heightOfWeb = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(45937));

			// Area is read before position and passed in that order, which is the reverse of the
			// CreateShapeIT calls.
			var reinfArea = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46538));
			var reinfPosZ1 = ShippingCalculator.ReadDouble(openObj1, ParameterKeys.GetParameterKey(46550));
			var concreteReferenceElement = (ReferenceElement)openObj1.GetSectionValue(ParameterKeys.GetParameterKey(46750));
			var concreteMaterial = ConvertReferenceElement(creator, openObj1, ParameterKeys.GetParameterKey(46750), concreteReferenceElement, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;

			// As in every method here, the steel material, the converted concrete material, the
			// constants 1 and 2 and the parameter id close the argument list.
			return myCssFactory.CreateCsRectangularComposite(widthOfFlange, thicknessOfFlange, widthOfCantilever, widthOfWeb, heightOfWeb, reinfArea, reinfPosZ1, material, concreteMaterial, 1, 2, SingletonHolder0418.CreateParameterId(openObj1));
		}

		#endregion

	}
}
