// Stands in for the program's text table read by key, which no file here holds: each text is
// empty. It decodes nothing.
namespace Pelvilor.Resources.ResourceManagers
{
    public static class TextResourceReader
    {
        public static string Resource(string key)
        {
            return string.Empty;
        }
    }
}
