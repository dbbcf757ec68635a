/*
 * Attached FormattedText property that renders a string with simple <a ...>text</a> markup as
 * plain runs plus clickable hyperlinks. Setting it on a TextBlock clears its inlines and adds one
 * wrapping TextBlock built by Process, whose links open through the shell.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace ZalveVan.Views
{
	public static class TextBlockHelper
	{
		public static readonly DependencyProperty FormattedTextProperty = DependencyProperty.RegisterAttached("FormattedText", typeof(string),
		typeof(TextBlockHelper), new PropertyMetadata(string.Empty, FormattedTextChanged));

		public static string GetFormattedText(DependencyObject obj)
		{
			return (string)obj.GetValue(FormattedTextProperty);
		}

		public static void SetFormattedText(DependencyObject obj, string value)
		{
			obj.SetValue(FormattedTextProperty, value);
		}

		static void FormattedTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			string text = e.NewValue as string;
			TextBlock textBlock = sender as TextBlock;
			// Other element types only store the value.
			if (textBlock != null)
			{
				textBlock.Inlines.Clear();
				// A null string or a link that is not an absolute URI throws inside Process, and
				// the catch leaves the block empty.
				try
				{
					textBlock.Inlines.Add(Process(text));
				}
				catch
				{
					//nothing in case the expression can not be processed
				}
			}
		}

		static TextBlock Process(string text)
		{
			TextBlock textBolck = new TextBlock()
			{
				TextWrapping = System.Windows.TextWrapping.Wrap
			};
			TextBlock formattedText = textBolck;

			int startIndex = 0;
			int endIndex;

			int len = text.Length;
			while ((endIndex = text.IndexOf("<a ", startIndex, len - startIndex)) >= 0)
			{
				if (endIndex > 0)
				{
					string prefix = text.Substring(startIndex, endIndex - startIndex);
					formattedText.Inlines.Add(new Run(prefix));
				}

				// The URI is whatever lies between the first two double quotes after "<a ".
				int hrefIndex = text.IndexOf('"', endIndex, len - endIndex) + 1;
				int hrefEnd = text.IndexOf('"', hrefIndex, len - hrefIndex);
				string link = text.Substring(hrefIndex, hrefEnd - hrefIndex);

				int valueStart = text.IndexOf('>', hrefEnd, len - hrefEnd) + 1;
				int valueEnd = text.IndexOf("</a>", valueStart, len - valueStart);
				string value = text.Substring(valueStart, valueEnd - valueStart);

				Hyperlink hyperlink = new Hyperlink(new Run(value));
				hyperlink.NavigateUri = new System.Uri(link);

				hyperlink.RequestNavigate += OnRequestNavigate;
				formattedText.Inlines.Add(hyperlink);
				// Continue after "</a>"; any remainder becomes a trailing run below.
				startIndex = valueEnd + "</a>".Length;
			}

			if (startIndex < len)
			{
				string sufix = text.Substring(startIndex, len - startIndex);
				formattedText.Inlines.Add(new Run(sufix));
			}

			return formattedText;

		}

		static void OnRequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			// Shell execution lets the OS open the URI with its default handler.
			System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
			e.Handled = true;
		}
	}
}
