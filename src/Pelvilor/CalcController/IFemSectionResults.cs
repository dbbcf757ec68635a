using System.Collections.Generic;
namespace Pelvilor.CalcController;

/// <summary>
///     Section forces of one bar
/// </summary>
public interface IFemSectionResults
{
    /// <summary>
    ///     Coordinates of section 1 based
    /// </summary>
    double Dx { get; }

    /// <summary>
    ///     Forces values
    /// </summary>
    IList<float[]> Values { get; }
}
