using System.Configuration;
using System.Diagnostics;

namespace ZalveVan.Properties
{
    /// <summary>
    /// The news feed's address. The maker's feed server is not had here, so it points at the small feed
    /// file that ships beside the program (stubs/News/news.xml, copied to News/); a relative address is
    /// taken from the program's folder, an absolute one (http, file) as it stands.
    /// </summary>
    internal sealed partial class Settings
    {
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("News/news.xml")]
        public string RssFeedUrl
        {
            get => (string)this["RssFeedUrl"];
            set => this["RssFeedUrl"] = value;
        }
    }
}
