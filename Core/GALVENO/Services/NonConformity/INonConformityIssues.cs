using System.Collections.Generic;

namespace GALVENO.Services.NonConformity
{
    /// <summary>
    /// The nonconformities a model's script run or check found.
    /// </summary>
    public interface INonConformityIssues
    {
        IEnumerable<INonConformityIssue> NonConformity { get; }
    }
}
