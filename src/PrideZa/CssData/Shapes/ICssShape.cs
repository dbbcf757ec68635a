using CI.Geometry2D;

namespace PrideZa.CssData.Shapes;

/// <summary>
///     Represents the CSS geometry of a shape definition.
/// </summary>
public interface ICssShape
{
	/// <summary>
	/// The formatter is supplied by the caller to build the default name text.
	/// </summary>
	string GetDefaultName(CssStringFormatter f);
}
