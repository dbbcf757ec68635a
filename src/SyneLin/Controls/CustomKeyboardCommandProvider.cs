/*
 * Changes a Telerik grid's keyboard handling so that Enter commits the current edit, moves to the
 * next cell and starts editing there, while other keys keep the default commands.
 */
namespace SyneLin.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Telerik.Windows.Controls.GridView;

    public class CustomKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        private Telerik.Windows.Controls.GridView.GridViewDataControl parentGrid;
        public CustomKeyboardCommandProvider(Telerik.Windows.Controls.GridView.GridViewDataControl grid) : base(grid)
        {
            this.parentGrid = grid;
        }

        public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            // The defaults are copied into a list so the Return case can clear and replace them.
            var commands = base.ProvideCommandsForKey(key).ToList();

            if (key == Key.Return)
            {
                // The defaults for Return are discarded, and the replacements are listed in
                // sequence: commit first, then move, then begin editing.
                commands.Clear();
                commands.Add(Telerik.Windows.Controls.RadGridViewCommands.CommitEdit);
                commands.Add(Telerik.Windows.Controls.RadGridViewCommands.MoveNext);
                commands.Add(Telerik.Windows.Controls.RadGridViewCommands.BeginEdit);
            }

            return commands;
        }
    }
}
