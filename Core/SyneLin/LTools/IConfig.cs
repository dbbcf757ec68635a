using System.Collections.Generic;

namespace SyneLin.LTools
{
    /// <summary>
    /// A licence's configuration: its type, the modules disabled or chosen, whether the licence
    /// dialog shows, the key and the licence key server's address.
    /// </summary>
    public interface IConfig
    {
        int LType { get; set; }

        List<int> Disabled { get; set; }

        List<int> CModules { get; set; }

        bool UseCModules { get; set; }

        bool ShowDlg { get; set; }

        string Key { get; set; }

        string HaspKeyAddress { get; set; }
    }
}
