namespace CI.Units
{
  /// <summary>
  /// How a quantity is shown: its unit sign, the decimals and the number format (the program's
  /// "Key" names the quantity: StructLength, Force, ...).
  /// </summary>
  public class UnitSettingItem
  {
    public string Key { get; set; }

    public string Sign { get; set; }

    public int Decimals { get; set; }

    public UnitFormat Format { get; set; }

    public override bool Equals(object obj)
      => obj is UnitSettingItem other && Key == other.Key && Sign == other.Sign && Decimals == other.Decimals && Format == other.Format;

    public override int GetHashCode() => System.HashCode.Combine(Key, Sign, Decimals, Format);

    public override string ToString() => Key + " [" + Sign + "]";
  }
}
