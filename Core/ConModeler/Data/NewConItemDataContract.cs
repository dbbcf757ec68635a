namespace ConModeler.Data
{
    /// <summary>
    /// The data a new connection item is made from, as the new item service takes it. No caller in
    /// the build reads a member of it.
    /// </summary>
    public class NewConItemDataContract
    {
    }
}
