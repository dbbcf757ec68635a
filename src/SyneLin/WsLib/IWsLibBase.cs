/*
 * WCF session contract for library items that uses the asynchronous Begin/End pattern. OpenLibItem
 * takes initial bytes and a culture, and most later calls address an item by Guid. CloseLibItem
 * ends work with an item, and Ping checks that the service responds.
 */
using System;
using System.ServiceModel;

namespace SyneLin.WsLib
{
  [ServiceContract(SessionMode = SessionMode.Required)]
  public interface IWsLibBase
  {
    [OperationContract(AsyncPattern = true)]
    IAsyncResult BeginOpenLibItem(byte[] initData, string culture, AsyncCallback callback, object asyncState);
    /// <summary>
    /// Each End method has no OperationContract, and WCF matches it to its Begin method by name.
    /// </summary>
    byte[] EndOpenLibItem(IAsyncResult result);

    [OperationContract(AsyncPattern = true)]
    IAsyncResult BeginCloseLibItem(Guid idItem, AsyncCallback callback, object asyncState);
    bool EndCloseLibItem(IAsyncResult result);

    [OperationContract(AsyncPattern = true)]
    IAsyncResult BeginGetPicture(Guid idItem, double pictWidth, double pictHeight, AsyncCallback callback, object asyncState);
    byte[] EndGetPicture(IAsyncResult result);

    [OperationContract(AsyncPattern = true)]
    IAsyncResult BeginValidate(Guid idItem, bool initial, byte[] data, string culture, AsyncCallback callback, object asyncState);
    byte[] EndValidate(IAsyncResult result);

    [OperationContract(AsyncPattern = true)]
    IAsyncResult BeginAddLibItemIntoMprl(Guid idItem, byte[] data, string culture, AsyncCallback callback, object asyncState);
    /// <summary>
    /// Unlike the other End methods, it returns a plain object rather than a typed result.
    /// </summary>
    object EndAddLibItemIntoMprl(IAsyncResult result);

    [OperationContract(AsyncPattern = true)]
    IAsyncResult BeginGetHelpPicture(Guid idItem, AsyncCallback callback, object asyncState);
    byte[] EndGetHelpPicture(IAsyncResult result);

    /// <summary>
    /// Ping takes no item id and returns only a bool.
    /// </summary>
    [OperationContract(AsyncPattern = true)]
    IAsyncResult BeginPing(AsyncCallback callback, object asyncState);
    bool EndPing(IAsyncResult result);

    [OperationContract(AsyncPattern = true)]
    IAsyncResult BeginCreateInfoReport(Guid idItem, byte[] setup, AsyncCallback callback, object asyncState);
    string EndCreateInfoReport(IAsyncResult result);
  }

  /// <summary>
  /// Server-to-client contract with a single one-way error message.
  /// </summary>
  public interface IWsLibCallback
  {
    [OperationContract(IsOneWay = true)]
    void ExceptionMessage(string function, string message);
  }
}
