using System;
using System.Collections.Generic;

namespace GALVENO.Services.NonConformity
{
  /// <summary>
  /// The non-conformities a check can raise, by the Guid that names each.
  /// </summary>
  public class NonConformitySetup
  {
    private readonly Dictionary<Guid, NonConformityIssue> issues = new Dictionary<Guid, NonConformityIssue>();

    /// <summary>
    /// The issue of the kind the check raises; null where this setup holds no such kind.
    /// </summary>
    public NonConformityIssue GetIssue(Guid guid)
    {
      return issues.TryGetValue(guid, out NonConformityIssue issue) ? issue : null;
    }

    protected void AddNonConformityIssue(NonConformityIssue issue)
    {
      issues[issue.Guid] = issue;
    }
  }
}
