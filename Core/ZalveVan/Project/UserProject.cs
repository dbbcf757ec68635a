using System.Runtime.Serialization;

namespace ZalveVan.Project
{
    /// <summary>
    /// A project made for a single item opened or saved on its own: it has a name but no folder,
    /// so Dir and FileName stay null.
    /// </summary>
    [DataContract]
    public class UserProject : Project
    {
        public UserProject(string name) : base(null, name)
        {
        }
    }
}
