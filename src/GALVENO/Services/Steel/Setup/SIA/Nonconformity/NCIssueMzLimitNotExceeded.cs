/*
 * Declares a Hint-severity nonconformity issue described by the NCIssueMzLimitNotExceeded resource
 * string.
 */
using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
    [Guid("5DDBD918-87C9-4B8D-990B-C618299AB379")]
    public class NCIssueMzLimitNotExceeded : NonConformityIssue
    {
        public NCIssueMzLimitNotExceeded()
        {
            // Severity is assigned once here, and nothing else in this class changes it.
            Severity = NonConformitySeverity.Hint;
        }

        public override string Description
        {
            get
            {
                return Resources.NCIssueMzLimitNotExceeded;
            }
        }

        /// <summary>
        /// Type.GUID reads the Guid attribute declared above the class.
        /// </summary>
        protected override Guid GetMyGuid()
        {
            return typeof(NCIssueMzLimitNotExceeded).GUID;
        }
    }
}
