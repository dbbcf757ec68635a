/*
 * Declares a Hint-severity nonconformity issue whose description comes from the
 * NCIssueTable6Skipped resource string.
 */
using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
    [Guid("F8F0749A-937E-413C-B249-B1566E96C17D")]
    public class NCIssueTable6Skipped : NonConformityIssue
    {
        public NCIssueTable6Skipped()
        {
            Severity = NonConformitySeverity.Hint;
        }

        public override string Description
        {
            get
            {
                return Resources.NCIssueTable6Skipped;
            }
        }

        /// <summary>
        /// The Guid attribute on the class, read through Type.GUID, is what this override returns,
        /// whatever the class name is.
        /// </summary>
        protected override Guid GetMyGuid()
        {
            return typeof(NCIssueTable6Skipped).GUID;
        }
    }
}
