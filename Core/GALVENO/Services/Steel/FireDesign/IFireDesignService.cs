using CI.ApplicationSettings.FireDesign;

namespace GALVENO.Services.Steel.FireDesign
{
    /// <summary>
    /// The steel fire design of a project: its settings (how each kind of item's material degrades)
    /// and the strategies they choose for a check with or without fire.
    /// </summary>
    public interface IFireDesignService
    {
        ISteelFireDesignSettings FireDesignSettings { get; }

        ISteelFireDesign GetFireDesignService(bool isFire);
    }
}
