namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// A base plate's shear in one load case, in the base plate's system.
    /// </summary>
    public class BasePlateShearDataItem
    {
        public double Vx { get; set; }

        public double Vy { get; set; }
    }
}
