/*
 * Builds the SIA steel nonconformity setup: the constructor runs Init, which passes eleven newly
 * created issue objects, one per call, to AddNonConformityIssue from the NonConformitySetup base,
 * including each of the eight NCIssue classes of this namespace.
 */
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.NonConformityECSteel;

namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
    public class NCSetupSIASteel : NonConformitySetup
    {
        public NCSetupSIASteel()
        {
            Init();
        }

        protected void Init()
        {
            // The order of these calls is the order in which the issues reach
            // AddNonConformityIssue.
            AddNonConformityIssue(new ApplicationInternalError());
            AddNonConformityIssue(new NonConformityIssueSteelClass4());
            AddNonConformityIssue(new NonConformityIssue634Failed());
            AddNonConformityIssue(new NCIssue4533ForNUMember());
            AddNonConformityIssue(new NCIssueCheckOfNUMember());
            AddNonConformityIssue(new NCIssueLambdaDLimitExceeded());
            AddNonConformityIssue(new NCIssueMzIn634());
            AddNonConformityIssue(new NCIssueUsed634());
            AddNonConformityIssue(new NCIssue634Skipped());
            AddNonConformityIssue(new NCIssueMzLimitNotExceeded());
            AddNonConformityIssue(new NCIssueTable6Skipped());
        }
    }
}
