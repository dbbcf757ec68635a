namespace SyneLin.OpenModel
{
  public class ParameterString : Parameter
  {
    public string Value { get; set; }
  }
}
