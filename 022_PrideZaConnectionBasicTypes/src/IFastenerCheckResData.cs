using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionBasicTypes;

/// <summary>
/// Marker base for bolt and anchor results, so fasteners can be handled together.
/// </summary>
public interface IFastenerCheckResData : IBaseCheckResData
{
}
