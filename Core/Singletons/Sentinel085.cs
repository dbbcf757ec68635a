using CI;

namespace Singletons
{
  /// <summary>Obfuscated call proxy: hands on to CI.Extension.IsEqual.</summary>
  public static class Sentinel085
  {
    public static bool AreNearlyEqual(double a, double b, double precision) => a.IsEqual(b, precision);
  }
}
