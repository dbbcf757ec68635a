/*
 * Plain data holder that pairs message texts with a WPF command, its title and its parameter.
 */
using System.Windows.Input;

namespace Pelvilor.Common
{
    public class ActionMessage
    {
        public string Message { get; set; }

        public ICommand Command { get; set; }

        public object CommandTitle { get; set; }

        public object CommandParameter { get; set; }

        public string Message2 { get; set; }
    }
}
