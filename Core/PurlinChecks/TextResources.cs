// Stands in for the program's encoded string table, which is not decoded here: each text is its
// key, so that names built from it stay distinct.
using System.Globalization;

namespace PurlinChecks
{
  public static class TextResources
  {
    public static string GetText(int id)
    {
      return "t" + id.ToString(CultureInfo.InvariantCulture);
    }
  }
}
