using CI.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A weld's material: its name and ultimate strength, with the welding consumable where one is given.
    /// </summary>
    public class WeldMaterial
    {
        public string Name { get; set; }

        public double Fu { get; set; }

        public IMaterial WeldingMaterial { get; set; }
    }
}
