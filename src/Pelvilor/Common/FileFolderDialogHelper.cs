/*
 * Shows folder, open-file and save-file dialogs and returns the chosen path, or null when the user
 * cancels. Each method uses the Windows API Code Pack common dialogs when
 * CommonFileDialog.IsPlatformSupported is true, and otherwise falls back to the WinForms folder
 * browser or the Microsoft.Win32 file dialogs. On the code-pack path, CreateFilters turns a
 * WinForms-style filter string into the dialog's own filter collection. OldWindow wraps a raw
 * window handle so a WinForms dialog can be given an owner.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using Microsoft.Win32;

namespace Pelvilor.Common
{
    public static class FileFolderDialogHelper
    {

        public static string GetFolder(string defaultFolder = null)
        {
            if (Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialog.IsPlatformSupported)
            {
                using (var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog())
                {
                    dialog.IsFolderPicker = true;

                    // A path is returned only when the dialog confirms and the directory exists on
                    // disk; otherwise control falls through to the final null.
                    if (dialog.ShowDialog(NativeMethods.GetActiveWindow()) == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok && System.IO.Directory.Exists(dialog.FileName))
                    {
                        return dialog.FileName;
                    }
                }
            }
            else
            {
                var dialog = new System.Windows.Forms.FolderBrowserDialog();
                // The folder browser takes an IWin32Window owner, so the handle from
                // NativeMethods.GetActiveWindow is wrapped in OldWindow.
                if (dialog.ShowDialog(new OldWindow(NativeMethods.GetActiveWindow())) == System.Windows.Forms.DialogResult.OK)
                {
                    return dialog.SelectedPath;
                }
            }
            return null;
        }


        public static string OpenFileDialog(string filter, string defaultDirectory = null)
        {
            if (Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialog.IsPlatformSupported)
            {
                using (var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog())
                {
                    dialog.DefaultDirectory = defaultDirectory;

                    CreateFilters(filter, dialog.Filters);

                    // Opening requires the chosen file to exist; a typed name for a missing file
                    // yields null.
                    if (dialog.ShowDialog(NativeMethods.GetActiveWindow()) == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok && System.IO.File.Exists(dialog.FileName))
                    {
                        return dialog.FileName;
                    }
                }
            }
            else
            {
                var dialog = new Microsoft.Win32.OpenFileDialog();

                dialog.InitialDirectory = defaultDirectory;

                dialog.Filter = filter;

                bool? result = dialog.ShowDialog(DialogWindow.GetActiveOwnerWindow());

                if (result.HasValue && result.Value && System.IO.File.Exists(dialog.FileName))
                {
                    return dialog.FileName;
                }
            }

            return null;
        }


        public static string SaveFileDialog(string filter, string defaultDirectory = null, string defaultFilename = null)
        {
            if (Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialog.IsPlatformSupported)
            {
                using (var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog())
                {
                    dialog.DefaultFileName = defaultFilename;

                    dialog.DefaultDirectory = defaultDirectory;

                    CreateFilters(filter, dialog.Filters);

                    // The first filter's first extension becomes the dialog's default extension,
                    // so for a filter starting 'Text files (*.txt)|*.txt' it is the txt extension.
                    dialog.DefaultExtension = dialog.Filters[0].Extensions[0];

                    if (dialog.ShowDialog(NativeMethods.GetActiveWindow()) == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                    {
                        return dialog.FileName;
                    }
                }
            }
            else
            {
                var dialog = new Microsoft.Win32.SaveFileDialog();

                dialog.FileName = defaultFilename;

                dialog.InitialDirectory = defaultDirectory;

                dialog.Filter = filter;

                bool? result = dialog.ShowDialog(DialogWindow.GetActiveOwnerWindow());

                // Unlike opening, there is no existence check here, since saving may name a new
                // file.
                if (result.HasValue && result.Value)
                {
                    return dialog.FileName;
                }
            }

            return null;
        }


        private static void CreateFilters(string filter, Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilterCollection filters)
        {
            // A null or empty filter adds no filters.
            if (!String.IsNullOrEmpty(filter))
            {
                // The string alternates display name and pattern: 'Text files (*.txt)|*.txt|All
                // files (*.*)|*.*' splits into four items, read as two name/pattern pairs.
                string[] filterItems = filter.Split('|');

                for (int i = 0; i < filterItems.Length; i += 2)
                {
                    string name = filterItems[i];

                    int bracketIndex = name.LastIndexOf('(');

                    // Strips a trailing bracketed pattern from the name, so 'Text files (*.txt)'
                    // becomes 'Text files'; a name whose only '(' is its first character (index 0)
                    // is kept whole.
                    if (bracketIndex > 0)
                    {
                        name = name.Substring(0, bracketIndex).TrimEnd(' ');
                    }

                    filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(name, filterItems[i + 1]));
                }
            }
        }


        /// <summary>
        /// Adapts a raw window handle to the WinForms IWin32Window interface so WinForms dialogs
        /// can be shown with that window as owner.
        /// </summary>
        private class OldWindow : System.Windows.Forms.IWin32Window
        {

            public OldWindow(IntPtr handle)
            {
                _handle = handle;
            }


            public static System.Windows.Forms.IWin32Window GetIWin32Window(System.Windows.Media.Visual visual)
            {
                // Takes the window handle of the HwndSource that hosts the visual.
                return new OldWindow(((PresentationSource.FromVisual(visual) as HwndSource).Handle));
            }


            IntPtr System.Windows.Forms.IWin32Window.Handle
            {
                get { return _handle; }
            }


            private readonly IntPtr _handle;
        }
    }
}
