using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The code setup of the Canadian code (CSA S16): the resistance factors of the structural steel,
    /// the bolts and the welds beside the common setup.
    /// </summary>
    [System.Runtime.InteropServices.Guid("0C8B2E3D-7F51-4B0A-8E7C-1D9A5F6B3C22")]
    public class CodeSetupItemCanada : CodeSetupItem
    {
        public CodeSetupItemCanada(IUnitsProvider units)
            : base(units)
        {
        }

        protected enum CodeSetupIdCanada
        {
            StructuralFi = 2000,
            BoltFib,
            WeldFiw
        }

        /// <summary>
        /// The resistance factor of structural steel, phi (S16 13.1).
        /// </summary>
        public double Structural_Fi(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdCanada.StructuralFi, 0.9);

        /// <summary>
        /// The resistance factor of bolts, phi_b (S16 13.1).
        /// </summary>
        public double Bolt_Fib(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdCanada.BoltFib, 0.8);

        /// <summary>
        /// The resistance factor of welds, phi_w (S16 13.1).
        /// </summary>
        public double Weld_Fiw(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdCanada.WeldFiw, 0.67);
    }
}
