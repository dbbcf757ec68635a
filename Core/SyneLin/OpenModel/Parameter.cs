namespace SyneLin.OpenModel
{
  /// <summary>
  /// A named value of an open-model object (a cross-section's dimension, flag or name); the kinds
  /// of value are its subclasses.
  /// </summary>
  public abstract class Parameter
  {
    public string Name { get; set; }
  }
}
