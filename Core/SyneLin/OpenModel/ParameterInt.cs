namespace SyneLin.OpenModel
{
  public class ParameterInt : Parameter
  {
    public int Value { get; set; }
  }
}
