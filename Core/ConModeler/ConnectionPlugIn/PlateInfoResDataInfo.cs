namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// One plate material used in a connection: its name, yield strength and limit plastic strain.
    /// </summary>
    public class PlateInfoResDataInfo
    {
        public string Name { get; set; }

        public double MaterialFy { get; set; }

        public double LimitPlasticStrain { get; set; }
    }
}
