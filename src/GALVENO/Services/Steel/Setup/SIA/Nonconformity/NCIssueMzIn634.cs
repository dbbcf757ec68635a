/*
 * Declares a Warning-severity nonconformity issue whose description is the NCIssueMzIn634 resource
 * string.
 */
using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
    [Guid("dd0f99fa-df02-4daa-8fa6-c3476df10a7a")]
    public class NCIssueMzIn634 : NonConformityIssue
    {
        public NCIssueMzIn634()
        {
            Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.NCIssueMzIn634;
            }
        }

        /// <summary>
        /// Using typeof rather than GetType() means this class's Guid attribute is returned even
        /// for an instance of a derived type.
        /// </summary>
        protected override Guid GetMyGuid()
        {
            return typeof(NCIssueMzIn634).GUID;
        }
    }
}
