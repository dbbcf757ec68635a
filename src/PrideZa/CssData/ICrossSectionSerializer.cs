/*
 * Declares the contract that turns an ICrossSection into serializable CssObjectData, with settings
 * optional and defaulting to null.
 */
using CI.StructModel.Libraries.CrossSection;
using PrideZa.CssData.Serialization;
using PrideZa.CssData.Shapes;

namespace PrideZa.CssData;

public interface ICrossSectionSerializer
{
	public CssObjectData ToSerializable(ICrossSection crossSection, SerializationSettings settings = null);
}
