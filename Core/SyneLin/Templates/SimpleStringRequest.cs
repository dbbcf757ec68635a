namespace SyneLin.Templates
{
  /// <summary>
  /// The templates whose kind starts with the text (all of them for an empty text).
  /// </summary>
  public class SimpleStringRequest : ITemplateRequest
  {
    public SimpleStringRequest(string request)
    {
      Request = request;
    }

    public string Request { get; }
  }
}
