using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// What owns a connection item: the container its services are resolved from, the factory of its
    /// library commands, where its data are stored and the palette its results are drawn with.
    /// </summary>
    public interface IConnEditorItemOwner
    {
        IUnityContainer Container { get; }

        LibCommandFactory LibCmdFactory { get; }

        IConnectionIO InputOutputManager { get; }

        PaletteSettingData PaletteSettings { get; }
    }
}
