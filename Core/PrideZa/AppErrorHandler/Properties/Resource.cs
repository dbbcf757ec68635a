// PrideZa.AppErrorHandler.Properties.Resource: the error dialogs' texts. Its strings stand
// here in plain form, one property each.
namespace PrideZa.AppErrorHandler.Properties
{
    public static class Resource
    {
        public static string SearchingForAdvice => "Searching for advice...";

        public static string ContentNotAvailable => "The advice is not available now. Try again later.";

        public static string NewBugErrorMessage => "This is a new problem. It has been reported and will be looked into.";

        public static string IssueWillBeResolvedInFuture => "This problem is known and will be resolved in a future version.";

        public static string Download => "This problem is resolved in a newer version. Download it to get the fix.";

        public static string CouldntLoadAdvice => "No advice could be loaded for this problem.";

        public static string ErrorTitle => "Error";

        public static string CriticalTitle => "Critical error";

        public static string WarningTitle => "Warning";

        public static string InformationTitle => "Information";

        public static string OpenSupportCenter => "Open support center";

        public static string License => "License";
    }
}
