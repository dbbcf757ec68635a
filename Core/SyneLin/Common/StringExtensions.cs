using System;
using System.Text;

namespace SyneLin.Common
{
  /// <summary>
  /// Conversions of the texts the connection's data keeps.
  /// </summary>
  public static class StringExtensions
  {
    /// <summary>The text a Base64 value holds, as UTF-8 (a design item's template is its XML this way).</summary>
    public static string Base64Decode(this string value)
    {
      return Encoding.UTF8.GetString(Convert.FromBase64String(value));
    }
  }
}
