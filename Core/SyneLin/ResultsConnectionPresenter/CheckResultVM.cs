namespace SyneLin.ResultsConnectionPresenter
{
    /// <summary>
    /// An item of a connection's check results in the results' scene: it stands for its subject,
    /// the connection's part whose check it shows.
    /// </summary>
    public class CheckResultVM
    {
        public object Subject { get; set; }
    }
}
