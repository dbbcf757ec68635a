/*
 * Backs a WPF window that lists modules and offers two commands, Save and SignOut. Each command
 * disables the authentication form, writes it to DMA.dat under the local application data folder
 * and runs the profile store's license check, closing the window passed as the command parameter
 * when the store reports no error. Save first takes a named mutex and reads a shared memory block
 * holding process ids, and stops with a message if any listed process is still running. SignOut
 * also authenticates with the form's stored credentials and, if that check fails, re-enables the
 * form and reloads the module list.
 */
namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.IO.MemoryMappedFiles;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using Pelvilor.Common;
    using Prism.Commands;
    using MessageBox = Pelvilor.Common.MessageBox;
    using Window = System.Windows.Window;

    internal sealed class ModuleViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<NotifyingItem> modules;
        private Visibility moduleVisibility;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Supplied by the constructor and used by both commands, which call Initialize before
        /// CheckLicense and read HasError after each check.
        /// </summary>
        private ProfileStore profileStore;
        /// <summary>
        /// Runs two license checks. CheckLicense(true) comes after saving the disabled form. Only
        /// if it passes does the method authenticate, commit and check again with false. A failed
        /// second check re-enables and re-saves the form and refreshes the module list; a passed
        /// one closes the window given as parameter. The wait cursor is reset to the arrow on both
        /// the normal and the exception path.
        /// </summary>
        private void SignOut(object parameter)
        {
            try
            {
                global::System.Windows.Input.Mouse.OverrideCursor = global::System.Windows.Input.Cursors.Wait;
                string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DMI"), "DMA.dat");
                this.Form.IsEnabled = false;
                LicenseStorage.SaveAuthenticationForm(path, this.Form);
                this.profileStore.Initialize();
                this.profileStore.CheckLicense(true);
                if (profileStore.HasError == false)
                {
                    // The stored password is unprotected into a SecureString and then passed to
                    // Authenticate as plain text.
                    SecureString secureString = ProtectedStringCodec.UnprotectSecureString(this.Form.UserCredentials.Password);
                    this.profileStore.Authenticate(this.Form.UserCredentials.UserName, ProtectedStringCodec.ConvertToPlainText(secureString), true);
                    this.profileStore.Commit();
                    this.profileStore.CheckLicense(false);
                    if (profileStore.HasError)
                    {
                        this.Form.IsEnabled = true;
                        LicenseStorage.SaveAuthenticationForm(path, this.Form);
                        this.Modules = this.LoadModules();
                        this.OnPropertyChanged("Modules");
                    }
                    else
                    {
                        (parameter as Window).Close();
                    }
                }
                global::System.Windows.Input.Mouse.OverrideCursor = global::System.Windows.Input.Cursors.Arrow;
            }
            catch (Exception ex)
            {
                global::System.Windows.Input.Mouse.OverrideCursor = global::System.Windows.Input.Cursors.Arrow;
                // Any exception ends the sequence and shows its message, source, stack trace and
                // type name in an error box; the form keeps whatever enabled state it had reached.
                MessageBoxResult result = MessageBox.Show(
                            string.Concat(ex.Message,
                                           "System Error",
                                           ex.Source),
                            string.Concat(ex.StackTrace, "StackTrack: ",
                            ex.GetType().FullName),
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Reports empty when every byte from the current position to the end is zero. Scanning
        /// stops at the first nonzero byte, and both exits seek back to the starting position so
        /// the caller can read from the same place.
        /// </summary>
        private bool IsStreamEmpty(Stream stream)
        {
            long position = stream.Position;
            int b;
            for (; (b = stream.ReadByte()) != -1;)
            {
                if (b != 0)
                {
                    stream.Seek(position, SeekOrigin.Begin);
                    return false;
                }
            }
            stream.Seek(position, SeekOrigin.Begin);
            return true;
        }

        /// <summary>
        /// Reads an Int32 count followed by that many Int32 ids, the layout WriteProcessIds
        /// produces. A count that is negative or larger than the remaining bytes can hold is
        /// rejected. For example, in a 20480-byte stream the limit after the 4-byte count is 20476
        /// / 4 = 5119 ids.
        /// </summary>
        private static int[] ReadProcessIds(Stream stream)
        {
            var reader = new BinaryReader(stream, Encoding.UTF8, true);
            int count = reader.ReadInt32();
            if (count < 0 || count > (stream.Length - stream.Position) / sizeof(int))
            {
                throw new InvalidDataException();
            }
            var ids = new int[count];
            for (int i = 0; i < count; i++)
            {
                ids[i] = reader.ReadInt32();
            }
            return ids;
        }

        /// <summary>
        /// Writes the length prefix, then each id, as little-endian Int32 values. The writer leaves
        /// the stream open, so the caller flushes and disposes it.
        /// </summary>
        private static void WriteProcessIds(Stream stream, int[] ids)
        {
            var writer = new BinaryWriter(stream, Encoding.UTF8, true);
            writer.Write(ids.Length);
            foreach (int id in ids)
            {
                writer.Write(id);
            }
            writer.Flush();
        }

        /// <summary>
        /// Other processes are coordinated through the named memory block and the named mutex. The
        /// mutex is held from WaitOne until just before the instance-running message, or until
        /// after the license check.
        /// </summary>
        private void Save(object parameter)
        {
            // 0x5000 is 20480 bytes; an existing block with this name is opened instead of
            // created.
            this.MemoryMappedFile = MemoryMappedFile.CreateOrOpen("DMA.dat", 0x00005000L);
            MemoryMappedViewStream stream;
            object obj2;
            int[] numArray;
            List<int> list;
            List<string> list3;
            bool createdNew;
            // The Global prefix places the mutex in the machine-wide namespace, so WaitOne blocks
            // while a process in any session holds it.
            this.MemoryMutex = new Mutex(false, "Global\\ProfilDMMIM_Mutex", out createdNew);
            this.MemoryMutex.WaitOne();
            stream = this.MemoryMappedFile.CreateViewStream();
            obj2 = null;
            // An all-zero block holds no list yet. A block that fails to parse also counts as
            // holding no ids, because the catch leaves obj2 null.
            if (IsStreamEmpty(stream) == false)
            {
                try
                {
                    obj2 = ReadProcessIds(stream);
                }
                catch
                {
                }
            }
            if (obj2 == null)
            {
                numArray = global::System.Array.Empty<int>();
            }
            else
            {
                numArray = (int[])obj2;
            }
            list = new List<int>(numArray);
            list3 = new List<string>();
            // Iterates a copy because ids are removed from list inside the loop. GetProcessById
            // throws ArgumentException when no process has that id, and that id is dropped. Each
            // live process adds its name to list3, prefixed and joined with its main window title
            // when it has one.
            foreach (int num5 in list.ToArray())
            {
                try
                {
                    global::System.Diagnostics.Process obj3 = global::System.Diagnostics.Process.GetProcessById(num5);
                    if (obj3 != null)
                    {
                        string item = obj3.ProcessName;
                        if (string.IsNullOrEmpty(obj3.MainWindowTitle) == false)
                        {
                            item = string.Concat("SessionID: ", item, obj3.MainWindowTitle);
                        }
                        list3.Add(item);
                        obj3.Dispose();
                    }
                }
                catch (ArgumentException)
                {
                    list.Remove(num5);
                }
            }
            // Zeroes Length - 1 bytes from the start, then writes numArray, the ids as they were
            // read, back at offset 0. Bytes left from a longer earlier list are cleared that way.
            stream.Seek(0L, SeekOrigin.Begin);
            stream.Write(new byte[0x00005000], 0,
                    (int)stream.Length - 1);
            stream.Seek(0L, SeekOrigin.Begin);
            WriteProcessIds(stream, numArray);
            stream.Flush();
            stream.Dispose();
            // A running listed process stops the save here. The mutex is released before the
            // blocking message box, and no form is saved and no license is checked.
            if (list3.Count > 0)
            {
                string message = Properties.Resources.InstanceRunningMessage;
                this.MemoryMutex.ReleaseMutex();
                MessageBoxResult result = MessageBox.Show(
                            message,
                            Properties.Resources.InstanceRunningCaption,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation);
                return;
            }
            try
            {
                global::System.Windows.Input.Mouse.OverrideCursor = global::System.Windows.Input.Cursors.Wait;
                this.profileStore.Initialize();
                string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DMI"), "DMA.dat");
                this.Form.IsEnabled = false;
                LicenseStorage.SaveAuthenticationForm(path, this.Form);
                this.profileStore.CheckLicense(true);
                // Released after the license check and before the window closes.
                this.MemoryMutex.ReleaseMutex();
                if (profileStore.HasError == false)
                {
                    (parameter as Window).Close();
                }
                global::System.Windows.Input.Mouse.OverrideCursor = global::System.Windows.Input.Cursors.Arrow;
            }
            catch (Exception ex)
            {
                global::System.Windows.Input.Mouse.OverrideCursor = global::System.Windows.Input.Cursors.Arrow;
                MessageBoxResult result = MessageBox.Show(
                                                 string.Concat(ex.Message,
                                                               "System Error",
                                                               ex.Source),
                                                 string.Concat(ex.StackTrace, "StackTrack: ",
                                                               ex.GetType().FullName),
                                                 MessageBoxButton.OK,
                                                 MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Copying the handler to a local keeps a subscriber removed between the null check and the
        /// call from causing a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public ObservableCollection<NotifyingItem> Modules
        {
            get => modules;
            set
            {
                modules = value;
                OnPropertyChanged("Modules");
            }
        }
        public Visibility ModuleVisibility
        {
            get => moduleVisibility;
            set
            {
                moduleVisibility = value;
                OnPropertyChanged("ModuleVisibility");
            }
        }

        /// <summary>
        /// Sets Collapsed when ModuleList.Load returns no items, but never sets Visible.
        /// </summary>
        private ObservableCollection<NotifyingItem> LoadModules()
        {
            var toes = ModuleList.Load();
            if (toes.Count == 0)
            {
                this.ModuleVisibility = Visibility.Collapsed;
            }
            return toes;
        }

        #region Properties
        public global::License.AuthenticationForm Form { get; set; }
        public DelegateCommand<object> SaveCommand { get; set; }
        public DelegateCommand<object> SignOutCommand { get; set; }
        /// <summary>
        /// Assigned on every Save call; the same call later reads MemoryMutex again to release it.
        /// </summary>
        protected MemoryMappedFile MemoryMappedFile { get; set; }
        protected Mutex MemoryMutex { get; set; }

        #endregion

        /// <summary>
        /// Visible is assigned before LoadModules, so an empty module list leaves ModuleVisibility
        /// Collapsed.
        /// </summary>
        public ModuleViewModel(global::License.AuthenticationForm authenticationForm, ProfileStore NDRV)
        {
            this.Form = authenticationForm;
            this.profileStore = NDRV;
            this.ModuleVisibility = Visibility.Visible;
            this.Modules = this.LoadModules();
            this.SaveCommand = new DelegateCommand<object>(this.Save);
            this.SignOutCommand = new DelegateCommand<object>(this.SignOut);
        }
    }
}
