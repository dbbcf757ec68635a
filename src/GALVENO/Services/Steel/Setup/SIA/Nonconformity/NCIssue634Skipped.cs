/*
 * Declares a Hint-severity nonconformity issue whose description is the NCIssue634Skipped resource
 * string.
 */
using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
    [Guid("0D6A8AE8-7832-4C17-A5D3-63BA9869C933")]
    public class NCIssue634Skipped : NonConformityIssue
    {
        public NCIssue634Skipped()
        {
            Severity = NonConformitySeverity.Hint;
        }

        public override string Description
        {
            get
            {
                return Resources.NCIssue634Skipped;
            }
        }

        /// <summary>
        /// The identity comes from the class's Guid attribute through Type.GUID, so it stays the
        /// same if the class is renamed.
        /// </summary>
        protected override Guid GetMyGuid()
        {
            return typeof(NCIssue634Skipped).GUID;
        }
    }
}
