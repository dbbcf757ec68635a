using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionBasicTypes;

/// <summary>
/// Marker base for bolt and anchor results, so fasteners can be handled together.
/// </summary>
public partial interface IFastenerCheckResData : IBaseCheckResData
{
}
