/*
 * Class whose only member is an empty parameterless constructor.
 */
using Prism.Events;

namespace Pelvilor.Common.Events
{
    public class StartCladdingEditorEvent
    {
        public StartCladdingEditorEvent()
        {
        }
    }
}
