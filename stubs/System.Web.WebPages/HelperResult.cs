// Stand-in for System.Web.WebPages (ASP.NET Web Pages, which .NET 10 lacks): the result of a Razor
// helper, the text its writer action writes.
using System;
using System.IO;

namespace System.Web.WebPages
{
  public class HelperResult
  {
    private readonly Action<TextWriter> action;

    public HelperResult(Action<TextWriter> action)
    {
      this.action = action;
    }

    public override string ToString()
    {
      using StringWriter writer = new StringWriter();
      action(writer);
      return writer.ToString();
    }
  }
}
