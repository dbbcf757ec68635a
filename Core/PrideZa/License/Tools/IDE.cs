namespace PrideZa.License.Tools
{
    /// <summary>
    /// The program a seat is kept for, as the licence client is handed it.
    /// </summary>
    public interface IDE
    {
    }
}
