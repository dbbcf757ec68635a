/*
 * Both WriteLine overloads have empty bodies, so calls produce no output.
 */
namespace PrideZa.ConnectionCheck
{
    public static class DebugWr
    {
        public static void WriteLine(string message)
        {
        }

        public static void WriteLine(string format, params object[] args)
        {
        }
    }
}
