/*
 * Machine learning progress stages, running from NotStarted = 0 to Completed = 2.
 */
namespace PrideZa.ConDesignProposer.Common.Impl
{
    public enum MachineLearningStatus
    {
        NotStarted = 0,
        Processing = 1,
        Completed = 2
    }
}
