using System.IO;

namespace PrideZa.Public
{
    /// <summary>
    /// A project's content as the files in its folder on disc.
    /// </summary>
    public class ProjectContentOnDisc : IProjectContent
    {
        private readonly string projectDir;

        public ProjectContentOnDisc(string projectDir)
        {
            this.projectDir = projectDir;
        }

        /// <summary>
        /// The file's content in memory, so that the folder can be deleted while it is read; either
        /// separator may part the path. A missing file throws FileNotFoundException.
        /// </summary>
        public Stream Get(string contentId)
        {
            string path = Path.Combine(projectDir, contentId.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
            return new MemoryStream(File.ReadAllBytes(path));
        }
    }
}
