namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The design settings' general group.
    /// </summary>
    public class DesignGeneral
    {
        public DesignGeneralGeneral General { get; set; } = new DesignGeneralGeneral();
    }
}
