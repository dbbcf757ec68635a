namespace SyneLin.OpenModel
{
  public class ParameterReferenceElement : Parameter
  {
    public ReferenceElement Value { get; set; }
  }
}
