/*
 * Declares a nonconformity issue that reports at Warning severity, with its description read from
 * the NCIssue4533ForNUMember resource string.
 */
using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
    [Guid("da21e56c-6834-4192-8557-2604f86ac674")]
    public class NCIssue4533ForNUMember : NonConformityIssue
    {
        public NCIssue4533ForNUMember()
        {
            Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.NCIssue4533ForNUMember;
            }
        }

        /// <summary>
        /// Type.GUID yields the value of the Guid attribute on the class, so changing that
        /// attribute changes the identity this issue returns.
        /// </summary>
        protected override Guid GetMyGuid()
        {
            return typeof(NCIssue4533ForNUMember).GUID;
        }
    }
}
