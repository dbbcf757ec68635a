// Stands in for the program's language table of the wall drawings, which no file here holds:
// each text is empty. It decodes nothing.
namespace Pelvilor.CalcController.Wind
{
    internal class Language
    {
        internal static readonly Language lang = new Language();

        internal string el26 => string.Empty;
        internal string el27 => string.Empty;
        internal string el28 => string.Empty;
        internal string el29 => string.Empty;
        internal string el30 => string.Empty;
        internal string el31 => string.Empty;
        internal string el99 => string.Empty;
        internal string el100 => string.Empty;
        internal string el242 => string.Empty;
    }
}
