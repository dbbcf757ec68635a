namespace SyneLin.Common
{
    /// <summary>
    /// The units a library item's values are edited in; the code setup items are made with it.
    /// </summary>
    public interface IUnitsProvider
    {
    }
}
