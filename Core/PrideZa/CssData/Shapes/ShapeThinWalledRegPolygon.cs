using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// CF regular polygon: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeThinWalledRegPolygon : ICssShape
{
	public static readonly Guid Id = new("{212d8ed4-ea4a-461d-965c-edd7d1a690cd}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Plain];
	public static readonly string TypeName = "CF regular polygon";

	public double Radius { get; init; }
	public double Thickness { get; init; }
	public double FoldRadius { get; init; }
	public int Vertices { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeThinWalledRegPolygon()
	{
	}

	public ShapeThinWalledRegPolygon(double radius, double thickness, double foldRadius, int vertices)
	{
		this.Radius = radius;
		this.Thickness = thickness;
		this.FoldRadius = foldRadius;
		this.Vertices = vertices;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"CFPolygon{Vertices}x{UnitsStringFormats.Length(Radius):F0}");
}
