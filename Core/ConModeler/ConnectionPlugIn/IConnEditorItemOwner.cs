using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// What owns a connection item: the container its services are resolved from.
    /// </summary>
    public interface IConnEditorItemOwner
    {
        IUnityContainer Container { get; }
    }
}
