/*
 * Four sealed classes each hold one static field, shared across the assembly and null until some
 * code assigns it.
 */
using System.IO;

namespace App
{
  internal sealed class LicenseFormHolder
  {
    internal static License.AuthenticationForm Form;
  }
  internal sealed class StreamHolder
  {
    internal static MemoryStream Stream;
  }
  internal sealed class ObjectHolder
  {
    internal static object Value;
  }
  internal sealed class StringHolder
  {
    internal static string Text;
  }
}
