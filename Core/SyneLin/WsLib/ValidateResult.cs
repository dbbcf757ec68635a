using System.Collections.Generic;

namespace SyneLin.WsLib
{
  /// <summary>
  /// The answer of the library service to the validation of an item's setup: the item's data as
  /// validated, the properties to hide, and the choices each selection property offers.
  /// </summary>
  public class ValidateResult
  {
    public LibItemData ResData { get; set; }

    public Dictionary<int, bool?> UnVisibility { get; } = new Dictionary<int, bool?>();

    public Dictionary<int, object> Filtering { get; } = new Dictionary<int, object>();

    /// <summary>Whether the setup is valid, and the reason it is not.</summary>
    public bool Result { get; set; } = true;

    public string Message { get; set; }

    public void SetUnVisibility(int propId, bool? unVisibility) => UnVisibility[propId] = unVisibility;

    /// <summary>Sets the choices the property offers (replacing those set before).</summary>
    public void SetFiltering<T>(int propId, T filter) => Filtering[propId] = filter;
  }
}
