/*
 * A disposable library item that converts command data into library data and back.
 */
using System;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;

namespace ConModeler.PlateEditor
{
    public interface ILibOpPeItem : IWsLibItem, IDisposable
    {
        LibItemData FromCM(object commandData);

        object ToCM(LibItemData libData);
    }
}
