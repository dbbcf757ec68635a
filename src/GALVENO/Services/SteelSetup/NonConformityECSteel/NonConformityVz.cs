/*
 * Defines a critical-severity non-conformity issue whose description comes from a resource string
 * and whose identity is the Guid attribute on this class.
 */
using System;

using GALVENO.Services.NonConformity;
using System.Runtime.InteropServices;

namespace GALVENO.Services.SteelSetup.NonConformityECSteel
{  
    [Guid( "7af2e47c-f02d-4ff4-9b54-dc86787eeb35" )]
    public class NonConformityVz : NonConformityIssue
    {
        public NonConformityVz()
        {
            Severity = NonConformitySeverity.Critical;
        }

        public override string Description
        {
            get { return Properties.Resources.CheckVzNC; }
        }

        protected override Guid GetMyGuid()
        {
            // Reads the Guid attribute above, so editing that attribute changes this issue's
            // identity.
            return typeof( NonConformityVz ).GUID;
        }
    }
}
