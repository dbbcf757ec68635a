using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.SteelSetup.NonConformityECSteel
{
  [Guid("c4d7e9a1-2b6f-4e83-9f50-5a1e8b3c7d26")]
  public class NonConformityIssue634Failed : NonConformityIssue
  {
    public NonConformityIssue634Failed()
    {
      Severity = NonConformitySeverity.Error;
    }

    public override string Description => Resources.NonConformityIssue634Failed;

    protected override Guid GetMyGuid()
    {
      return typeof(NonConformityIssue634Failed).GUID;
    }
  }
}
