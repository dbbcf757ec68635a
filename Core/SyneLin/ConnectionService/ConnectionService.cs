// The joint-calculation library's input (SyneLin.ConnectionService.Model):
// a joint's materials, cross-sections, bolts, members and operations with its mesh setup, as the
// program's joint builders fill it for the calculator.
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;

namespace SyneLin.ConnectionService.Model
{
    public class CustConnectionInput
    {
        public string CountryCode { get; set; }

        public string BoldGradeName { get; set; }

        public string BoldName { get; set; }

        public Dictionary<int, Material> Materials { get; set; }

        public Dictionary<int, CrossSection> CssComponets { get; set; }

        public ConnectionData ConnectionData { get; set; }

        public Dictionary<int, BoltAssembly> BoltAssemblies { get; set; }

        public ConnectionSetup CodeSetup { get; set; }
    }

    /// <summary>The finite-element mesh limits of a joint's calculation (m).</summary>
    public class ConnectionSetup
    {
        public double MaxSize { get; set; }

        public double MinSize { get; set; }

        public double CondensedElementLengthFactor { get; set; }
    }
}

namespace SyneLin.ConnectionService
{
    /// <summary>The names the joint's load cases are given.</summary>
    public static class CustLanguageResources
    {
        public static string ProfileverStructFoceKeyBase => "Base";

        public static string ProfileverStructFoceKeyCheck => "Check";
    }
}
