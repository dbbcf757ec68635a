namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// Design settings every code shares.
    /// </summary>
    public class Design
    {
        public DesignGeneral General { get; set; } = new DesignGeneral();
    }
}
