/*
 * Exposes Prism CompositeCommands for help, open, save and closing a project, each grouping its
 * registered child commands.
 */
using Prism.Commands;

namespace SyneLin.WsBase.PlugIn.Framework
{
    public interface IApplicationCommands
    {        
        CompositeCommand HelpCommand { get; }

        CompositeCommand OpenCommand { get; }

        CompositeCommand SaveCommand { get; }

        CompositeCommand CloseProjectCommand { get; }
    }
}
