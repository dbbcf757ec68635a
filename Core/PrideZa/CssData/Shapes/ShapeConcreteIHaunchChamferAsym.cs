using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// I haunched chamfered asymmetric: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteIHaunchChamferAsym(double Bbf, double Hbf, double Hbfh, double Bw, double Bwh, double H, double Htfh, double Htf, double Btfl, double Btfr) : ICssShape
{
	public static readonly Guid Id = new("{e3d3afa0-da5f-44e0-a8b3-41a60068156e}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "I haunched chamfered asymmetric";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteIHaunchChamferAsym() : this(0, 0, 0, 0, 0, 0, 0, 0, 0, 0)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"IHChA{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(Btfl + Btfr):F0}");
}
