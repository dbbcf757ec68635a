namespace Pelvilor.DataModel.Resources
{
    /// <summary>
    /// Error messages of the data model that the calculation reports.
    /// </summary>
    public static class ErrorMessagesResource
    {
        public static string TemplateSearchError => "The folder {0} for the calculation's model files cannot be used.";
    }
}
