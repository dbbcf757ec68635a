namespace SyneLin.Controls.PropertyGrid
{
  /// <summary>
  /// The type of a property whose value is one of the items the property offers.
  /// </summary>
  public class UserDefinedCombo
  {
  }
}
