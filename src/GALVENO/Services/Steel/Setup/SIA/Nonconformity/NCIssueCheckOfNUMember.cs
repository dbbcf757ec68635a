/*
 * Declares an Error-severity nonconformity issue whose description is the NCIssueCheckOfNUMember
 * resource string.
 */
using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
    [Guid("ae461dc1-9919-4090-b10e-fbbe96eed49f")]
    public class NCIssueCheckOfNUMember : NonConformityIssue
    {
        public NCIssueCheckOfNUMember()
        {
            // Severity is fixed at construction, and of the NCIssue classes declared alongside,
            // only this one uses Error.
            Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.NCIssueCheckOfNUMember;
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(NCIssueCheckOfNUMember).GUID;
        }
    }
}
