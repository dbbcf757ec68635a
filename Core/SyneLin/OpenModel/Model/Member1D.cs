namespace SyneLin.OpenModel.Model
{
  /// <summary>
  /// A member of the open model, which its connection points refer to by Id.
  /// </summary>
  public class Member1D
  {
    public int Id { get; set; }

    public string Name { get; set; }
  }
}
