/*
 * Declares a Hint-severity nonconformity issue described by the NCIssueLambdaDLimitExceeded
 * resource string and identified by the Guid attribute on its class.
 */
using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
    [Guid("eb5195c2-a69a-4376-a3e7-12452fc4eb8d")]
    public class NCIssueLambdaDLimitExceeded : NonConformityIssue
    {
        public NCIssueLambdaDLimitExceeded()
        {
            Severity = NonConformitySeverity.Hint;
        }

        /// <summary>
        /// The text is looked up on each read rather than stored in the instance.
        /// </summary>
        public override string Description
        {
            get
            {
                return Resources.NCIssueLambdaDLimitExceeded;
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(NCIssueLambdaDLimitExceeded).GUID;
        }
    }
}
