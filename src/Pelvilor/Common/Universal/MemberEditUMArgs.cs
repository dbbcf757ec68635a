/*
 * Groups the editor's inputs in one mutable object; every member is an unchecked auto-property, so
 * unassigned references stay null.
 */
using System.Collections.Generic;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Bundles the data passed to the member editor.
    /// </summary>
    public class MemberEditUMArgs
    {
        #region Properties
        public Geometry Geometry { get; set; }
        public List<PointForce> PointForces { get; set; }
        public CountryCode CountryCode { get; set; }
        /// <summary>
        /// MasterPage and Page are separate integers that start at 0; nothing here links them or
        /// limits their range.
        /// </summary>
        public int MasterPage { get; set; }
        public int Page { get; set; }
        public UniversalData Data { get; set; }
        public IList<TypeOfUILoadCase> LoadCaseTypes { get; set; }
        #endregion
    }
}
