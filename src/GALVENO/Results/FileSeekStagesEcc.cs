/*
 * Value structs that pair an identifier with a Seek value; FileSeekStagesEcc also maps int keys to
 * FileSeekFemElem1D entries.
 */
using System.Collections.Generic;

namespace GALVENO.Results
{
    public struct FileSeekFemElem1D
    {
        public int NumSection;
        /// <summary>
        /// This Seek is an int, while the other two structs use long.
        /// </summary>
        public int Seek;
    }

    public struct FileSeekFemElem2D
    {
        public int NumNode;
        public long Seek;
    }

    public struct FileSeekStagesEcc
    {
        public int IdStage;
        public long Seek;
        public IDictionary<int, FileSeekFemElem1D> SeekMember;
    }
}
