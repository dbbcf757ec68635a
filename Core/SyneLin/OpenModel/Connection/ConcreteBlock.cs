namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// The concrete block of an anchor grid: its material's name, height, and its length and width beyond the base plate (m).
  /// </summary>
  public class ConcreteBlock
  {
    public string Material { get; set; }

    public double Height { get; set; }

    public double Lenght { get; set; }

    public double Width { get; set; }
  }
}
