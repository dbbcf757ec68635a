using Pelvilor.DataModel;

namespace Pelvilor.Common.SandwichPanel
{
    /// <summary>
    /// What the sandwich panel dialog opens with: the panel data to edit.
    /// </summary>
    public class SandwichPanelArgs
    {
        public SandwichPanelData Data { get; set; }
    }
}
