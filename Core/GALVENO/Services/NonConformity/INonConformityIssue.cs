namespace GALVENO.Services.NonConformity
{
  /// <summary>
  /// A non-conformity found in the model: the element it is found on and what it is.
  /// </summary>
  public interface INonConformityIssue
  {
    /// <summary>The path of the element it is found on; one issue stands for an element.</summary>
    string ElementXPath { get; }

    /// <summary>What is wrong, as the user reads it.</summary>
    string MessageMarkupString { get; }

    /// <summary>What is wrong, as plain text.</summary>
    string Description { get; }

    /// <summary>The non-conformity's kind (its purpose).</summary>
    NonConformityMessage GetNonConformity();
  }
}
