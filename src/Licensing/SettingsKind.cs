/*
 * Declares three int-backed kinds, with values fixed explicitly at 0, 1 and 2.
 */
namespace Licensing
{
	internal enum SettingsKind : int
	{
		Settings = 0,
		CalcSettings = 1,
		ProjectNote = 2,
	}
}
