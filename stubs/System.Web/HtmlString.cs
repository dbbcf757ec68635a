// Stands in for System.Web's HtmlString (the .NET Framework's System.Web.dll), which .NET 10 lacks (its
// IHtmlString it has): an HTML text that writes as itself.
namespace System.Web
{
    public class HtmlString : IHtmlString
    {
        private readonly string value;

        public HtmlString(string value)
        {
            this.value = value;
        }

        public string ToHtmlString() => value;

        public override string ToString() => value;
    }
}
