// The joint-calculation library's open-model material (SyneLin.OpenModel.Material):
// only the members the program's joint builders set and the calculator reads.
namespace SyneLin.OpenModel.Material
{
    /// <summary>A steel grade: modulus, yield and ultimate strength (Pa).</summary>
    public class Material : OpenElementId
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public double E { get; set; }

        public double Fy { get; set; }

        public double Fu { get; set; }
    }
}
