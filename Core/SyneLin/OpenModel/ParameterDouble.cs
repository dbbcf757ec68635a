namespace SyneLin.OpenModel
{
  public class ParameterDouble : Parameter
  {
    public double Value { get; set; }
  }
}
