/*
 * Callback-based counterpart of the DXF selector service: each operation reports its result
 * through a callback, and Setup can only be written.
 */
using System;
using CI.SceneDrw2D;

namespace SyneLin.DxfSelector
{
  public interface IDxfSelectorDAL
  {
    void InitializeData(byte[] dxfStream, Action<string> callback);

    void ReadData(bool autoDetectUnit, bool moveToOrigin, Action<bool> callback);

    void FindFollowing(Action<DxfSelectorEditableData> callback);

    void Close(Action callback);

    void MainScene2D(Action<Scene2D> callback);

    DxfSelectorData SelectorData { get; }

    DxfSelectorSetup Setup { set; }
  }
}
