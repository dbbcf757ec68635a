using PrideZa.SharedSettings.Providers;

namespace PrideZa.SharedSettings.Models;

/// <summary>
/// Subcodes used in app for International codes.
/// </summary>
public enum Subcodes
{
    /// <summary>
    /// None is the default value of the enum, so an unset field or missing value reads as no
    /// subcode.
    /// </summary>
    None,
    Aisc36022Lrfd,
    Aisc36016Lrfd,
    Aisc36010Lrfd,
    Aisc36022Asd,
    Aisc36016Asd,
    Aisc36010Asd,
    CsaS1619,
    CsaS1614,
    EuConcrete,
    Czechia,
    Slovak,
    Austria,
    German,
    Dutch,
    Belgium,
    UnitedKingdom,
    Singapore,
    Poland
}
