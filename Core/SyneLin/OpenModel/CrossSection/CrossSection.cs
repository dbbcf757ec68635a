// The joint-calculation library's open-model cross-section (SyneLin.OpenModel.CrossSection):
// only the members the program's joint builders set and the calculator reads.
namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A member's cross-section by its profile name, with the web thickness a bolt bears on (m).</summary>
    public class CrossSection : OpenElementId
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public Material.Material Material { get; set; }

        public double WebThickness { get; set; }
    }
}
