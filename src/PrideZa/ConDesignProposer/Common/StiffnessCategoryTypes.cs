/*
 * Stiffness categories, with Rigid = 0 as the enum default.
 */
namespace PrideZa.ConDesignProposer.Common
{
    public enum StiffnessCategoryTypes
    {
        Rigid = 0,

        SemiRigid = 1,

        Shear = 2
    }
}
