using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.Properties;

namespace GALVENO.Services.SteelSetup.NonConformityECSteel
{
  [Guid("8e2a4d17-5c39-4b0f-a6e2-71d9c3b58f04")]
  public class NonConformityIssueSteelClass4 : NonConformityIssue
  {
    public NonConformityIssueSteelClass4()
    {
      Severity = NonConformitySeverity.Warning;
    }

    public override string Description => Resources.NonConformityIssueSteelClass4;

    protected override Guid GetMyGuid()
    {
      return typeof(NonConformityIssueSteelClass4).GUID;
    }
  }
}
