namespace GALVENO.Results
{
  /// <summary>
  /// Names a result section of an item by its index, or no section, where a position is given instead.
  /// Where UseInx is off, Inx and Inx2 name a finite element and its node.
  /// </summary>
  public class FEMIdent
  {
    public static readonly FEMIdent NotUseInx = new FEMIdent(false, -1);

    public FEMIdent(bool useInx, int inx)
    {
      UseInx = useInx;
      Inx = inx;
    }

    public FEMIdent(FEMIdent source)
      : this(source.UseInx, source.Inx)
    {
      Inx2 = source.Inx2;
    }

    public bool UseInx { get; set; }

    public int Inx { get; set; }

    public int Inx2 { get; set; }
  }
}
