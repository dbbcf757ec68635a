using Microsoft.Win32;

namespace PrideZa.Common.Tools
{
    /// <summary>
    /// The Windows registry (Windows only).
    /// </summary>
    public class WindowsRegistry : IWindowsRegistry
    {
        public IWindowsRegistryKey CurrentUser => new Key(Registry.CurrentUser);

        private sealed class Key : IWindowsRegistryKey
        {
            private readonly RegistryKey key;

            public Key(RegistryKey key)
            {
                this.key = key;
            }

            public IWindowsRegistryKey CreateSubKey(string subKey) => new Key(key.CreateSubKey(subKey));

            public object GetValue(string name) => key.GetValue(name);

            public void SetValue(string name, object value) => key.SetValue(name, value);
        }
    }
}
