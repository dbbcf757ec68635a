namespace SyneLin.MprlModel
{
    /// <summary>
    /// The application's material and product library storage, as the services that read it share it (none
    /// until the application opens one).
    /// </summary>
    public static class MprlSimpleService
    {
        public static IStorage MprlStorage { get; set; }
    }
}
