namespace SyneLin.ResultsConnectionPresenter
{
    /// <summary>
    /// In the results' scene, the section points of a plate where fatigue is checked: its id and name.
    /// </summary>
    public class FatigueSectionsVM
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
