// The joint-calculation library's open model (SyneLin.OpenModel), which no part of the first commit holds: the
// materials, cross-sections and bolt assemblies a joint is built from. Only the members the
// program's joint builders set and the calculator reads.
namespace SyneLin.OpenModel
{
    public enum Symmetry
    {
        Custom,
        SymmetricLeftRight,
        SymmetricUpDown
    }

    /// <summary>A bolt with its diameter, tensile stress area (m, m2) and grade material.</summary>
    public class BoltAssembly
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public double Diameter { get; set; }

        public double TensileStressArea { get; set; }

        public Material.Material BoltGrade { get; set; }
    }
}
