/*
 * Service contract for picking from a DXF drawing: InitializeData takes the raw stream, and
 * ReadData, FindFollowing, MainPicture and Close then work with the selector data types.
 */
using System.Runtime.InteropServices;
using CI.SceneDrw2D;
using SyneLin.Common;
using SyneLin.WsLib;

namespace SyneLin.DxfSelector
{
  [WsServiceInterface]
  [Guid("EECB6102-8EED-4A78-A747-EB7A0C7AEE21")]
  public interface IDxfSelector
  {
    [WsServiceMethod]
    StringParam InitializeData(byte[] stream);

    [WsServiceMethod]
    void UpdateSetup(DxfSelectorSetup setup);

    [WsServiceMethod]
    DxfSelectorData ReadData(BoolParam autoDetectUnit, BoolParam moveToOrigin);

    [WsServiceMethod]
    DxfSelectorEditableData FindFollowing(DxfSelectorEditableData data);

    [WsServiceMethod]
    void Close(DxfSelectorData data);

    [WsServiceMethod]
    byte[] MainPicture(DxfSelectorEditableData data, IntParam width, IntParam height);

    /// <summary>
    /// Unlike the other members, it has no WsServiceMethod attribute and returns a scene object
    /// rather than bytes.
    /// </summary>
    Scene2D MainScene2D(DxfSelectorEditableData data);
  }
}
