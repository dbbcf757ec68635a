namespace SyneLin.Connections.Model
{
    /// <summary>
    /// Whether a part lies in a dissipative zone of a seismic design (its material's overstrength applies).
    /// </summary>
    public enum DissipativeZoneSetting
    {
        None,
        Dissipative
    }
}
