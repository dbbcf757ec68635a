using System.Collections.Generic;
using System.Windows.Controls;

namespace ZalveVan.Views
{
	// Interaction logic for DocumentsView.xaml
	public partial class DocumentsView : UserControl
	{
		public DocumentsView()
		{
			InitializeComponent();

			// The list is built once, so files added later appear only in a new view.
			var items = CreateDocuments();
			itemsControl.ItemsSource = items;
		}

		IEnumerable<DocumentItem> CreateDocuments()
		{
			var items = new DocumentItem[]{
				new DocumentItem()
				{
					// With "Lang" set to "en", this becomes "Assets/Documents/Pelvilor_user_guide,
					// en, New GUI.pdf".
					Path = "Assets/Documents/Pelvilor_user_guide, "+Resources["Lang"]+", New GUI.pdf",
					Name = Resources["roleshort_student"] as string,
					Tooltip = Resources["userguide"] as string,

				},
				new DocumentItem()
				{
					Path = "Assets/Documents/Pelvilor_quick_guide_"+Resources["Lang"]+", New GUI.pdf",
					Name = Resources["roleshort_professional"] as string,
					Tooltip = Resources["quickguide"] as string,
				},
				new DocumentItem()
				{
					Path = "Assets/Documents/Pelvilor_app_notes.pdf",
					Name = Resources["Notes"] as string,
					 Tooltip = Resources["AppNotes"] as string,
				},
				new DocumentItem()
				{
					Path = "Assets/Documents/Pelvilor_FAQS.pdf",
					Name = Resources["FAQs"] as string,
					Tooltip = Resources["FaqS"] as string,
				},
				new DocumentItem()
				{
					Path = "Assets/Documents/Pelvilor_features_"+Resources["Lang"]+", New GUI.pdf",
					Name = Resources["tutorial"] as string,
					 Tooltip = Resources["tut"] as string,
				},
			};

			// If this resource is absent, the prefix interpolates as empty and paths resolve
			// against the working directory.
			var prefix = Resources["DocumentsPathBase"];
			var result = new List<DocumentItem>(items.Length);
			foreach (var i in items)
			{
				// if document item incorrect, don't process it and continue
				if (string.IsNullOrEmpty(i.Path)) continue;
				var path = $"{prefix}{i.Path}";

				// if file doesn't exist, skip it too
				if (!System.IO.File.Exists(path)) continue;

				// The stored path now includes the prefix.
				i.Path = path;
				// A missing resource string falls back to the file name, e.g. "Pelvilor_FAQS.pdf".
				if (string.IsNullOrEmpty(i.Name)) i.Name = System.IO.Path.GetFileName(path);
				// Name is never empty at this point, so the tooltip always gets text.
				if (string.IsNullOrEmpty(i.Tooltip)) i.Tooltip = i.Name;
				result.Add(i);
			}
			return result;
		}
	}

	internal sealed class DocumentItem
	{
		public DocumentItem()
		{
			//essentially an empty constructor, Path is set in DocumentsView.xaml.cs
		}

		public string Path { get; set; }

		public string Name { get; set; }

		public string Tooltip { get; set; }
	}
}
