namespace PrideZa.ConnectionBasicTypes.Data
{
  /// <summary>
  /// How preloaded bolts are loaded, by SP 16.13330 (the tightening factor's table).
  /// </summary>
  public enum PreloadedBoltsLoadTypeSNIP
  {
    Static,
    Dynamic
  }
}
