namespace SyneLin.MprlModel
{
  /// <summary>
  /// The kinds of library fasteners. The mft... names are the same kinds under the names other files use;
  /// mftAll stands for any kind.
  /// </summary>
  public enum FastenerType
  {
    mftAll = 0,
    BoltAssembly = 1,
    mftBoltAssembly = BoltAssembly,
    Bolt = 2,
    mftBolt = Bolt,
    Nut = 3,
    mftNut = Nut,
    Washer = 4,
    mftWasher = Washer,
    Pin = 5,
  }
}
