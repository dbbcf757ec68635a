namespace GALVENO.Results
{
  /// <summary>
  /// Names a result section of an item by its index, or no section, where a position is given instead.
  /// </summary>
  public class FEMIdent
  {
    public static readonly FEMIdent NotUseInx = new FEMIdent(false, -1);

    public FEMIdent(bool useIndex, int index)
    {
      UseIndex = useIndex;
      Index = index;
    }

    public bool UseIndex { get; }

    public int Index { get; }
  }
}
