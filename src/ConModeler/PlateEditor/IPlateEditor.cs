/*
 * Service contract for a plate editor that takes editable and read-only data, hands results back,
 * reads and commits editor state, and renders pictures from that state. The Guid attribute gives
 * the interface a fixed identity for interop.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CI.SceneDrw2D;
using ConModeler.PlateEditor.DataContract;
using SyneLin.Common;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.WsLib;

namespace ConModeler.PlateEditor
{
    [Guid("C0D1094C-7DE4-4C1C-95AE-F2DE5746B18D")]
    [WsServiceInterface]
    public interface IPlateEditor
    {
        [WsServiceMethod]
        BoolParam InitializeData(PlateEditorEditableData data, PlateEditorReadOnlyData readOnly);

        [WsServiceMethod]
        PlateEditorEditableData ResultData();

        [WsServiceMethod]
        PlateEditorDataContract ReadEditorData();

        [WsServiceMethod]
        void CommitEditorData(PlateEditorDataContract editorData);

        [WsServiceMethod]
        Dictionary<int, BoltAnchoringData> GetOriginalBoltData();

        [WsServiceMethod]
        byte[] MainPicture(PlateEditorDataContract editorData, PlateEditorSetup setup, IntParam width, IntParam height);

        /// <summary>
        /// The only member without the service-method attribute; it returns a scene object where
        /// MainPicture returns image bytes.
        /// </summary>
        Scene2D MainScene2D(PlateEditorDataContract editorData, PlateEditorSetup setup);
    }
}
