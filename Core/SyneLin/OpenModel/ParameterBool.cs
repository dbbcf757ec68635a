namespace SyneLin.OpenModel
{
  public class ParameterBool : Parameter
  {
    public bool Value { get; set; }
  }
}
