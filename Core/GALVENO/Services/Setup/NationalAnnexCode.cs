namespace GALVENO.Services.Setup
{
  /// <summary>
  /// The national annex of a Eurocode; the two-letter names stand for the same annexes.
  /// </summary>
  public enum NationalAnnexCode
  {
    Base = 0,
    CEN = Base,
    Czech = 1,
    CZ = Czech,
    Slovak = 2,
    Germany = 3,
    DE = Germany,
    Austria = 4,
    Netherlands = 5,
    Belgium = 6,
    BE = Belgium,
    UnitedKingdom = 7,
    GB = UnitedKingdom,
    Singapore = 8,
    Poland = 9,
    DK = 10,
    FI = 11,
    IE = 12,
    PT = 13,
    UserDefined = 14
  }
}
