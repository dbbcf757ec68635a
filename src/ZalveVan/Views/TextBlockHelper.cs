/*
 * Renders the FormattedText attached property of a TextBlock as inlines, turning each <url
 * "address">label</url> tag into a Hyperlink and other text into plain runs. Each change clears
 * the target and adds one wrapped TextBlock built by Process; link clicks open the address through
 * the shell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace ZalveVan.Views
{
	public static class TextBlockHelper
	{
		public static readonly DependencyProperty FormattedTextProperty =
			DependencyProperty.RegisterAttached("FormattedText", typeof(string),
				typeof(TextBlockHelper), new UIPropertyMetadata(string.Empty, FormattedTextChanged));

		public static string GetFormattedText(DependencyObject obj)
		{
			return (string)obj.GetValue(FormattedTextProperty);
		}

		public static void SetFormattedText(DependencyObject obj, string value)
		{
			obj.SetValue(FormattedTextProperty, value);
		}

		private static void FormattedTextChanged(DependencyObject sender,
			DependencyPropertyChangedEventArgs e)
		{
			string text = e.NewValue as string;
			var textBlock = sender as TextBlock;
			if (textBlock != null)
			{
				// Cleared first, so when Process throws on null text, an unclosed tag or an
				// invalid address, the exception is swallowed and the TextBlock stays empty.
				textBlock.Inlines.Clear();
				try
				{
					textBlock.Inlines.Add(Process(text));
				}
				catch
				{
					// ignored
				}
			}
		}

		private static TextBlock Process(string text)
		{
			TextBlock textBlock = new TextBlock { TextWrapping = TextWrapping.Wrap };

			int cur = 0;
			int start;
			int textLength = text.Length;

			while ((start = text.IndexOf("<url ", cur, textLength - cur)) >= 0)
			{
				if (start > 0)
				{
					string normalText = text.Substring(cur, start - cur);
					textBlock.Inlines.Add(new Run(normalText));
				}

				int strFrom = text.IndexOf('"', start, textLength - start) + 1;
				int strTo = text.IndexOf('"', strFrom, textLength - strFrom);
				string link = text.Substring(strFrom, strTo - strFrom);

				int urlBodyFrom = text.IndexOf('>', strTo, textLength - strTo) + 1;
				int urlBodyTo = text.IndexOf("</url>", urlBodyFrom, textLength - urlBodyFrom);
				string urlBody = text.Substring(urlBodyFrom, urlBodyTo - urlBodyFrom);

				Hyperlink hyperlink = new Hyperlink(new Run(urlBody));
				hyperlink.NavigateUri = new Uri(link);
				hyperlink.RequestNavigate += OnRequestNavigate;
				textBlock.Inlines.Add(hyperlink);

				// Resumes after the six-character closing tag; any text after the last tag becomes
				// a final Run.
				cur = urlBodyTo + "</url>".Length;
			}

			if (cur < textLength)
			{
				string normalText = text.Substring(cur, textLength - cur);
				textBlock.Inlines.Add(new Run(normalText));
			}

			return textBlock;
		}

		private static void OnRequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			// UseShellExecute lets the system open the address with its default handler; Handled
			// stops further routing of the event.
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
			e.Handled = true;
		}
	}
}
