namespace PrideZa.Common.Tools
{
    public interface IWindowsRegistryKey
    {
        IWindowsRegistryKey CreateSubKey(string subKey);

        object GetValue(string name);

        void SetValue(string name, object value);
    }
}
