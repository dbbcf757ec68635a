namespace CI.StructModel.Loading
{
  /// <summary>
  /// The components of a line load at one end, per unit length.
  /// </summary>
  public class LoadImpulse
  {
    public LoadImpulse(double x, double y, double z)
    {
      X = x;
      Y = y;
      Z = z;
    }

    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }
  }
}
