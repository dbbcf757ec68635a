using System;

namespace GALVENO.Services.NonConformity
{
  /// <summary>
  /// What a non-conformity tells of, as its readers sort it: its purpose, the Guid of its kind.
  /// </summary>
  public class NonConformityMessage
  {
    public Guid Purpose { get; set; }
  }
}
