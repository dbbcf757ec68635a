namespace PrideZa.CssData.Shapes;

/// <summary>
/// The kinds of weld of a welded shape. The pairs of names are one kind under the names the two
/// model converters use.
/// </summary>
public enum WeldType
{
	None = 0,
	Fillet = 1,
	WeldCornerAfillet = Fillet,
	DoubleFillet = 2,
	WeldCornerDoublefillet = DoubleFillet,
	Bevel = 3,
	WeldButtSinglebevel = Bevel,
	PJP = 4,
	PJPRear = 5,
	LengthAtHaunch = 6,
	FilletRear = 7,
	Contact = 8,
	Intermittent = 9,
	WeldButtDoublebevel = 10,
	WeldButtJsquaregroove = 11,
	WeldButtJgroove = 12,
	WeldButtVgroove = 13,
	WeldButtUgroove = 14,
	WeldCornerConcave = 15,
	WeldCornerFlush = 16,
}
