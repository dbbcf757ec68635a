using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Round bar: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelRound : ICssShape
{
	public static readonly Guid Id = new("{99573790-af0e-4fc4-9c5d-1d96622830ea}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];
	public static readonly string TypeName = "Round bar";

	public double Diameter { get; init; }
	public double WebBucklingDepth { get; init; }
	public double DiscrArcAngle { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelRound()
	{
	}

	public ShapeSteelRound(double diameter, double webBucklingDepth, double discrArcAngle)
	{
		this.Diameter = diameter;
		this.WebBucklingDepth = webBucklingDepth;
		this.DiscrArcAngle = discrArcAngle;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"RD{UnitsStringFormats.Length(Diameter):F0}");
}
