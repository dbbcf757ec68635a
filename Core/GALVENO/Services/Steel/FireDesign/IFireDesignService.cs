using CI.ApplicationSettings.FireDesign;

namespace GALVENO.Services.Steel.FireDesign
{
    /// <summary>
    /// The steel fire design of a project: its settings (how each kind of item's material degrades).
    /// </summary>
    public interface IFireDesignService
    {
        ISteelFireDesignSettings FireDesignSettings { get; }
    }
}
