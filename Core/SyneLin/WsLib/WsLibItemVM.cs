using System;
using System.Windows.Media;
using CI.SceneDrw2D;
using Prism.Commands;
using Prism.Mvvm;

namespace SyneLin.WsLib
{
  /// <summary>
  /// The view model of the library item dialog: it opens the item through the library's data model when
  /// the dialog is loaded, shows its drawing and help picture where the item has them, and on "OK" adds
  /// the item's data into the library before closing the item ("Cancel" only closes it).
  /// </summary>
  public class WsLibItemVM : BindableBase
  {
    private readonly IDalLibModel model;
    private readonly byte[] initData;
    private Scene2D picture;
    private ImageSource pictureHelp;

    public WsLibItemVM(IDalLibModel model, byte[] initData, LibItemData data, bool isDrawing, bool isHelpPicture)
    {
      this.model = model;
      this.initData = initData;
      Data = data;
      IsDrawing = isDrawing;
      IsHelpPicture = isHelpPicture;
      ActionCommand = new DelegateCommand<string>(OnAction, CanAction);
    }

    public LibItemData Data { get; }

    /// <summary>
    /// The opened item's definition; null until the library has opened it.
    /// </summary>
    public LibItemDefine Define { get; private set; }

    public bool IsDrawing { get; }

    public bool IsHelpPicture { get; }

    public Scene2D Picture
    {
      get => picture;
      private set => SetProperty(ref picture, value);
    }

    public ImageSource PictureHelp
    {
      get => pictureHelp;
      private set => SetProperty(ref pictureHelp, value);
    }

    public DelegateCommand<string> ActionCommand { get; }

    /// <summary>
    /// Opens the item; showDialog(false) is how the view model may close the dialog, opened is told the
    /// item's definition.
    /// </summary>
    public void Initialize(Action<bool> showDialog, Action<LibItemDefine> opened)
    {
      model.OpenLibItem(initData, define =>
      {
        Define = define;
        opened?.Invoke(define);
        if (IsDrawing)
        {
          model.GetScene2D(scene => Picture = scene);
        }

        if (IsHelpPicture)
        {
          model.GetHelpPicture(image => PictureHelp = image);
        }

        ActionCommand.RaiseCanExecuteChanged();
      });
    }

    private void OnAction(string action)
    {
      if (action == "OK" && Define != null)
      {
        model.AddLibItemIntoMprl(Data, result => model.CloseLibItem(closed => { }), null);
      }
      else
      {
        model.CloseLibItem(closed => { });
      }
    }

    private bool CanAction(string action) => action != "OK" || Define != null;
  }
}
