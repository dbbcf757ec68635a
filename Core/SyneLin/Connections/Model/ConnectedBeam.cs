namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A member connected in the joint: whether its cross-section is hollow or a rod.
    /// </summary>
    public class ConnectedBeam : IConnectedBeam, IWeldable
    {
        public int UniqueId { get; set; }

        public string Name { get; set; }

        public double Thickness { get; set; }

        public CI.StructModel.Libraries.Material.IMaterial Material { get; set; }

        public bool HollowSection { get; set; }

        public bool Rod { get; set; }

        public bool IsHollowSection()
        {
            return HollowSection;
        }

        public bool IsRod()
        {
            return Rod;
        }
    }
}
