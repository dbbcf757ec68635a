using MyToolkit.Model;

namespace Pelvilor.MezzanineFloors.ViewModels.Results;

/// <summary>
/// Position of a bay within the floor: at an end or inside.
/// </summary>
internal enum BayType
{
	/// <summary>
	/// END of the floor bay
	/// </summary>
    End,
	/// <summary>
	/// INNER floor bay
	/// </summary>
	Inner
}
