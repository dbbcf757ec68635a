namespace PrideZa.Common.Tools
{
    public interface IWindowsRegistry
    {
        IWindowsRegistryKey CurrentUser { get; }
    }
}
