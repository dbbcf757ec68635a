namespace GALVENO.Results
{
  public class DxBeam : IIdentSection
  {
    private readonly double dx;

    public DxBeam(double dx)
    {
      this.dx = dx;
    }

    public double GetDx()
    {
      return dx;
    }
  }
}
