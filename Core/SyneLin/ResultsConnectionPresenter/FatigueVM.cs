namespace SyneLin.ResultsConnectionPresenter
{
    /// <summary>
    /// In the results' scene, a section line of a member where fatigue is checked: its id and name.
    /// </summary>
    public class FatigueVM
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
