namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// A load in a point of the connection's scene (a member's end forces): its id and label.
    /// </summary>
    public class LoadInPointVM
    {
        public int Id { get; set; }

        public string Label { get; set; }
    }
}
