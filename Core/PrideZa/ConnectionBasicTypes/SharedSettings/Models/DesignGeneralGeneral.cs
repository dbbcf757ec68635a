namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// General design settings: whether a weld's size is given by its throat or by its leg.
    /// </summary>
    public class DesignGeneralGeneral
    {
        public WeldSizeIndicationMethod WeldSizeIndicationMethod { get; set; } = WeldSizeIndicationMethod.Throat;
    }
}
