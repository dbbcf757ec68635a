namespace SyneLin.WsLib
{
  /// <summary>
  /// The answer of the library service to the validation of an item's setup.
  /// </summary>
  public class ValidateResult
  {
  }
}
