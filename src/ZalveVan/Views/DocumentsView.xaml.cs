/*
 * Builds the list shown by the view's items control from five resource-defined documents, keeping
 * only those whose file actually exists in a "Documents" folder under the application's base
 * directory. The constructor calls CreateDocuments after InitializeComponent, so the itemsControl
 * field is already set when ItemsSource is assigned. Each kept entry has its Path replaced by the
 * full file path and its empty tooltip turned to null. A missing name is filled from the file
 * name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZalveVan.Views
{
    /// <summary>
    /// Interaction logic for DocumentsView.xaml
    /// </summary>
    public partial class DocumentsView : UserControl
    {
        public DocumentsView()
        {
            InitializeComponent();

            var documents = CreateDocuments();
            itemsControl.ItemsSource = documents;
        }

        private IEnumerable<DocumentItem> CreateDocuments()
        {
            // Entries keep resource order; one whose file name resource is empty or whose file is
            // absent is dropped below, so the result may hold fewer than five items.
            DocumentItem[] documents = [
                
                new DocumentItem()
                {
                    Path = Properties.Resources.DocumentFileName1,
                    Name = Properties.Resources.DocumentName1,
                    Tooltip = Properties.Resources.DocumentTT1
                },
                new DocumentItem()
                {
                    Path = Properties.Resources.DocumentFileName2,
                    Name = Properties.Resources.DocumentName2,
                    Tooltip = Properties.Resources.DocumentTT2
                },
                new DocumentItem()
                {
                    Path = Properties.Resources.DocumentFileName3,
                    Name = Properties.Resources.DocumentName3,
                    Tooltip = Properties.Resources.DocumentTT3
                },
                new DocumentItem()
                {
                    Path = Properties.Resources.DocumentFileName4,
                    Name = Properties.Resources.DocumentName4,
                    Tooltip = Properties.Resources.DocumentTT4
                },
                new DocumentItem()
                {
                    Path = Properties.Resources.DocumentFileName5,
                    Name = Properties.Resources.DocumentName5,
                    Tooltip = Properties.Resources.DocumentTT5
                }
            ];

            // Base directory of the app domain, so a file name "a.pdf" resolves to that directory
            // plus "Documents\a.pdf".
            string appPath = AppDomain.CurrentDomain.BaseDirectory;
            // A capacity equal to the array length covers the case where every file exists.
            List<DocumentItem> documents2 = new(documents.Length);
            foreach (var document in documents)
            {
                if (!string.IsNullOrEmpty(document.Path))
                {
                    string folder = System.IO.Path.Combine("Documents", document.Path);
                    string file = System.IO.Path.Combine(appPath, folder);
                    if (System.IO.File.Exists(file))
                    {
                        // Path now holds the full path instead of the bare resource file name.
                        document.Path = file;

                        if(string.IsNullOrEmpty(document.Tooltip))
                        {
                            // An empty tooltip becomes null, so WPF shows no tooltip popup rather
                            // than an empty one.
                            document.Tooltip = null;
                        }

                        if(string.IsNullOrEmpty(document.Name)) 
                        {
                            // For example, a file "Guide.pdf" is shown with the name "Guide".
                            document.Name = System.IO.Path.GetFileNameWithoutExtension(file);
                        }

                        documents2.Add(document);
                    }
                }
            }

            return documents2;
        }
    }

    internal sealed class DocumentItem
    {
        public string? Path { get; set; }
        public string? Name { get; set; }
        public string? Tooltip { get; set; }
    }
}
