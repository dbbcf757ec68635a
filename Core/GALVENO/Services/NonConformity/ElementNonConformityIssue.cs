namespace GALVENO.Services.NonConformity
{
  public class ElementNonConformityIssue : INonConformityIssue
  {
    public ElementNonConformityIssue(string elementXPath, string messageMarkupString)
    {
      ElementXPath = elementXPath;
      MessageMarkupString = messageMarkupString;
    }

    public string ElementXPath { get; }

    public string MessageMarkupString { get; }

    public string Description => MessageMarkupString;

    public NonConformityMessage GetNonConformity() => new NonConformityMessage { Purpose = GetType().GUID };

    public override string ToString() => MessageMarkupString;
  }
}
