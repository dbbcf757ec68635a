/*
 * Connection part categories, with NotSpecified = 0 as the enum default.
 */
namespace PrideZa.ConDesignProposer.Common
{
    public enum ConPartCategoryTypes
    {
        NotSpecified = 0,
        ShearEndPlate = 1,
        SemiRigitEndPlate = 2,
        RigidEndPlate = 3,
    }
}
