using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The code setup of the Australian code (AS 4100); its values are the common setup's.
    /// </summary>
    [System.Runtime.InteropServices.Guid("6A3E0B65-2C8E-4C4E-9A58-6A7E5B0F2A11")]
    public class CodeSetupItemAUS : CodeSetupItem
    {
        public CodeSetupItemAUS(IUnitsProvider units)
            : base(units)
        {
        }
    }
}
