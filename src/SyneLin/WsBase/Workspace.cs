using System;
using System.Threading.Tasks;
using System.Net.Http;
using SyneLin.Common;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Markup;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Both calls are asynchronous and return HttpResponseMessage, which is IDisposable, so whoever
    /// awaits the result should dispose it.
    /// </summary>
    public interface ITrack
    {
        /// <summary>
        /// This function is triger Track for Barrel event.
        /// </summary>
        /// <param name="category">Barrel event type</param>
        /// <param name="action">Barrel event action</param>
        /// <param name="label">Barrel event label</param>
        /// <returns></returns>
        Task<HttpResponseMessage> TrackEvent(string category, string action, string label);
        /// <summary>
        /// This function is triger Track for Barrel screen view .
        /// </summary>
        /// <param name="appName">Barrel app name</param>
        /// <param name="screenView">Barrel screen view</param>
        /// <param name="appVer">Barrel App version</param>
        /// <returns></returns>
        Task<HttpResponseMessage> TrackApplication(string appName, string screenView, string appVer);
    }
}

namespace SyneLin.WsLib
{

    /// <summary>
    /// This single-item model has no item id, so every call acts on the item opened by OpenLibItem.
    /// Results come back through callbacks rather than return values.
    /// </summary>
    public interface IDalLibModel : IDisposable
    {

        //1. Library Open
        void OpenLibItem(byte[] initData, Action<LibItemDefine> callBack);

        //2. Library Close
        void CloseLibItem(Action<bool> callBack);

        //3. Library Validate
        void Validate(bool initial, LibItemData data, Action<ValidateResult> callBack);



        /// <summary>
        /// additionalData is passed through untyped, and the callback result is also a plain
        /// Object.
        /// </summary>
        void AddLibItemIntoMprl(LibItemData data, Action<Object> callBack, object additionalData);

        void GetScene2D(Action<CI.SceneDrw2D.Scene2D> callBack);

        void GetHelpPicture(Action<BitmapImage> callBack);


        /// <summary>
        /// Create an HTML report from given XML parameter
        /// </summary>
        /// <typeparam name="T">The serialized type</typeparam>
        /// <param name="setup">The setup parameters to be serialized</param>
        /// <param name="callback">The callback which gets the URI of the report back</param>
        void CreateInfoReport<T>(T setup, Action<Uri> callback) where T : class;
    }



    /// <summary>
    /// This is the multi-item counterpart: every call except OpenLibItem names its target item by
    /// Guid.
    /// </summary>
    public interface IDalWsLibMulti
    {
        void OpenLibItem(byte[] initData, Action<LibItemDefine> callBack);
        void CloseLibItem(Guid libID, Action<bool> callBack);
        void Validate(Guid libID, bool initial, LibItemData libData, Action<ValidateResult> callBack);
        /// <summary>
        /// Unlike the single-item GetScene2D, this one is also given the item data to draw.
        /// </summary>
        void GetScene2D(Guid libID, LibItemData libData, Action<CI.SceneDrw2D.Scene2D> callBack);
        void GetHelpPicture(Guid libID, Action<BitmapImage> callBack);
        /// <summary>
        /// Create an HTML report from given XML parameter
        /// </summary>
        /// <typeparam name="T">The serialized type</typeparam>
        /// <param name="setup">The setup parameters to be serialized</param>
        /// <param name="callback">The callback which gets the URI of the report back</param>
        void CreateInfoReport<T>(Guid libID, T setup, Action<Uri> callback) where T : class;

    }
}
