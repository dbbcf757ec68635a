using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.NonConformity
{
  [Guid("3b1f5c2e-6a0d-4f7e-9b61-2c8d4e7a90f1")]
  public class ApplicationInternalError : NonConformityIssue
  {
    public ApplicationInternalError()
    {
      Severity = NonConformitySeverity.Critical;
    }

    public override string Description => Resources.ApplicationInternalError;

    protected override Guid GetMyGuid()
    {
      return typeof(ApplicationInternalError).GUID;
    }
  }
}
