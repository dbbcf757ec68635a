using System.Collections.Generic;
using System.Collections;

namespace GALVENO.UI.Services.Protocol
{
    /// <summary>
    /// The blocks come back as a non-generic IEnumerable, so callers must check each item's type,
    /// for example SectionModelPictureBlock.
    /// </summary>
    public interface IChapterPresentSetting
    {
        /// <summary>
        /// Returns the Blocks for this chapters
        /// </summary>
        /// <returns>List of sections</returns>
        IEnumerable GetChapterBlocks();
    }
}
