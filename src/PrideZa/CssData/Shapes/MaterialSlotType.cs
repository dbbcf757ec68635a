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

	Timber,

	/// <summary>
	/// The steel of a cold-formed section, under the names the thin-walled shapes use.
	/// </summary>
	Plain = Steel,

	CfsStud = Steel
}
