using System;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The state of the steel palette (the connection editor's tool palette), kept as XML in the
    /// shared settings.
    /// </summary>
    [Serializable]
    public class PaletteSettingData
    {
    }
}
