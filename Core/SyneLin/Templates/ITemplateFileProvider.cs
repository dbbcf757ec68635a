using System;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.Templates
{
  /// <summary>
  /// The template files of the user: the template manager opened over a window on the kinds of
  /// templates asked for (each under its caption), and a template looked up by its name.
  /// </summary>
  public interface ITemplateFileProvider
  {
    IAsyncResult BeginOpenTemplateManager(Window owner, List<Tuple<string, ITemplateRequest>> templates, AsyncCallback callback, object state);

    IAsyncResult BeginGetTemplate(string templateName, AsyncCallback callback, object state);

    ITemplateResult EndGetTemplate(IAsyncResult asyncResult);
  }
}
