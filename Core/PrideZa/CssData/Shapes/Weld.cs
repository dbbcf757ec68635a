namespace PrideZa.CssData.Shapes;

/// <summary>
/// A weld of a welded shape: its kind and size.
/// </summary>
public sealed record Weld(WeldType Type, double Size)
{
	/// <summary>
	/// No weld.
	/// </summary>
	public static readonly Weld None = new(WeldType.None, 0);

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public Weld() : this(WeldType.None, 0)
	{
	}
}
