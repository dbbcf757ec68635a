/*
 * Turns serialized cross-section data into assemblers. The constructor builds one info factory and
 * one reference resolver from the given element source. Every Deserialize call wraps its data in a
 * new CssAssembler that shares those instances.
 */
using SyneLin.MPRL;
using PrideZa.CssData.Factories;
using PrideZa.CssData.Serialization;
using PrideZa.CssShapes.Services;
using PrideZa.LibItemsInProjectEditor.Serialization;
using PrideZa.UserMprl;

namespace PrideZa.CssShapes
{
	public class CrossSectionDeserializer : ICrossSectionDeserializer
	{
		private readonly CssInfoFactory _cssInfoFactory;
		private readonly IGetMprlElement _getMprlElement;
		private readonly ICssRefResolver _cssRefResolver;

		public CrossSectionDeserializer(
			IGetMprlElement getMprlElement,
			IUserMprlDatabaseService userMprlDatabaseService
			)
		{
			this._getMprlElement = getMprlElement;
			this._cssInfoFactory = new CssInfoFactory(getMprlElement);
			this._cssRefResolver = new CssRefResolver(getMprlElement, userMprlDatabaseService);
		}

		public ICssAssembler Deserialize(CssObjectData cssShapeData)
		{
			// Nothing is built here; the work waits until Create is called on the returned
			// assembler.
			return new CssAssembler(cssShapeData, _cssInfoFactory, _getMprlElement, _cssRefResolver);
		}
	}
}
