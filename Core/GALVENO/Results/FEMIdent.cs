namespace GALVENO.Results
{
  /// <summary>
  /// Names a result section of an item by its index, or no section, where a position is given instead.
  /// </summary>
  public class FEMIdent
  {
    public static readonly FEMIdent NotUseInx = new FEMIdent(false, -1);

    public FEMIdent(bool useInx, int inx)
    {
      UseInx = useInx;
      Inx = inx;
    }

    public bool UseInx { get; set; }

    public int Inx { get; set; }
  }
}
