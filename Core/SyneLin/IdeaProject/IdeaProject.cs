using GALVENO.Services.Common;
using SyneLin.WsLibCssService.LibraryEntities;

namespace SyneLin.IdeaProject
{
  /// <summary>
  /// A checked project opened on the library of the MPRL manager: the structural model it holds
  /// once one is built for it.
  /// </summary>
  public class IdeaProject : IIdeaProject
  {
    public IdeaProject(MprlManager.MprlManager mprlDb)
    {
    }

    public IServiceInputParam ServiceInputParam { get; set; }

    public ILibEntityRepository LibraryEntityRepository { get; set; }

    public IdeaProjectInfo ProjectInfo { get; } = new IdeaProjectInfo();
  }
}
