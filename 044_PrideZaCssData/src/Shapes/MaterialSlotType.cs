namespace PrideZa.CssData.Shapes;

/// <summary>
///     The material type of the shape template.
/// </summary>
public enum MaterialSlotType
{
	/// <summary>
	/// The material kinds a shape template can use.
	/// </summary>
	Steel,

	Concrete,

	Weld,

	Timber
}
