namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A plate of a connection in the open model.
  /// </summary>
  public class PlateData
  {
    public int Id { get; set; }

    public string Name { get; set; }

    /// <summary>The thickness (m).</summary>
    public double Thickness { get; set; }

    /// <summary>The name of its steel in the open model's MatSteel.</summary>
    public string Material { get; set; }
  }
}
