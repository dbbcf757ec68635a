// Stand-in for Microsoft.WindowsAPICodePack (Microsoft.WindowsAPICodePack.Dialogs): the common file
// and folder dialogs, handed on to WPF's Microsoft.Win32 dialogs, which show the same system dialogs.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok,
        Cancel,
    }

    public abstract class CommonFileDialog : IDisposable
    {
        /// <summary>The system dialogs exist on Windows only.</summary>
        public static bool IsPlatformSupported => OperatingSystem.IsWindows();

        public string DefaultDirectory { get; set; }

        public string FileName { get; protected set; }

        public CommonFileDialogFilterCollection Filters { get; } = new CommonFileDialogFilterCollection();

        /// <summary>Shows the dialog, owned by the active window (the one the handle names).</summary>
        public CommonFileDialogResult ShowDialog(IntPtr ownerWindowHandle)
        {
            return Show() ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
        }

        protected abstract bool Show();

        /// <summary>The filters in the "name|*.a;*.b|..." form of the Microsoft.Win32 dialogs.</summary>
        protected string FilterText()
        {
            return string.Join("|", Filters.Select(f => f.DisplayName + "|" + string.Join(";", f.Extensions.Select(e => "*." + e))));
        }

        public void Dispose()
        {
        }
    }

    public class CommonOpenFileDialog : CommonFileDialog
    {
        public bool IsFolderPicker { get; set; }

        protected override bool Show()
        {
            if (IsFolderPicker)
            {
                var folderDialog = new Microsoft.Win32.OpenFolderDialog { InitialDirectory = DefaultDirectory };
                bool picked = folderDialog.ShowDialog() == true;
                FileName = folderDialog.FolderName;
                return picked;
            }

            var dialog = new Microsoft.Win32.OpenFileDialog { InitialDirectory = DefaultDirectory, Filter = FilterText() };
            bool opened = dialog.ShowDialog() == true;
            FileName = dialog.FileName;
            return opened;
        }
    }

    public class CommonSaveFileDialog : CommonFileDialog
    {
        public string DefaultFileName { get; set; }

        public string DefaultExtension { get; set; }

        protected override bool Show()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                InitialDirectory = DefaultDirectory,
                FileName = DefaultFileName,
                DefaultExt = DefaultExtension,
                Filter = FilterText(),
            };
            bool saved = dialog.ShowDialog() == true;
            FileName = dialog.FileName;
            return saved;
        }
    }

    public class CommonFileDialogFilter
    {
        /// <summary>A filter named <paramref name="displayName"/> for the patterns of <paramref name="extensionList"/>,
        /// e.g. "*.txt;*.csv", kept as the bare extensions "txt" and "csv".</summary>
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            DisplayName = displayName;
            foreach (string extension in extensionList.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Extensions.Add(extension.Trim().TrimStart('*').TrimStart('.'));
            }
        }

        public string DisplayName { get; }

        public Collection<string> Extensions { get; } = new Collection<string>();
    }

    public class CommonFileDialogFilterCollection : Collection<CommonFileDialogFilter>
    {
    }
}
