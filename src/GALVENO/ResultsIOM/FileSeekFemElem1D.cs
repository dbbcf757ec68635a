/*
 * Value type pairing an integer section count with an integer seek value.
 */
namespace GALVENO.ResultsIOM
{
    public struct FileSeekFemElem1D
    {
        public int NumSection;

        public int Seek;
    }
}
