/*
 * Declares a Hint-severity nonconformity issue whose description is the NCIssueUsed634 resource
 * string.
 */
using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
    [Guid("8b5cb115-4de1-4e36-ba0a-9aa1d4c3451c")]
    public class NCIssueUsed634 : NonConformityIssue
    {
        /// <summary>
        /// Takes no arguments, so NCSetupSIASteel can create it with new, and its severity is Hint
        /// as soon as it is constructed.
        /// </summary>
        public NCIssueUsed634()
        {
            Severity = NonConformitySeverity.Hint;
        }

        public override string Description
        {
            get
            {
                return Resources.NCIssueUsed634;
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(NCIssueUsed634).GUID;
        }
    }
}
