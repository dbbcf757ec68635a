using System.IO;

namespace PrideZa.Public
{
    /// <summary>
    /// The files of a project, each read by its path within the project ("ModelerData\Data.wsCon").
    /// </summary>
    public interface IProjectContent
    {
        Stream Get(string contentId);
    }
}
