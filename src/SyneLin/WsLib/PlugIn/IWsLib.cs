using System;
using SyneLin.Common;

namespace SyneLin.WsLib.PlugIn
{
	/// <summary>
	/// Service interface for LibItems.
	/// </summary>
	[WsServiceInterface]
	[System.Runtime.InteropServices.Guid("FFD649BB-8560-4763-B858-9B0E3925AB04")]
	public interface IWsLib
	{
		/// <summary>
		/// Opens / loads a LibItem with setup inputs (loads a plugin and a item object for the input item type).
		/// </summary>
		/// <param name="initData">Item type data.</param>
		[WsServiceMethod]
		LibItemDefine OpenLibItem(byte[] initData);
		/// <summary>
		/// Closes the LibItem (releases resources).
		/// </summary>
		/// <param name="idItem">Id of the item.</param>
		[WsServiceMethod]
		void CloseLibItem(GuidParam idItem);
		/// <summary>
		/// Validates LibItem setup. 
		/// </summary>
		/// <param name="idItem">Id of the item.</param>
		/// <param name="initial">Flag for a initial item setup state.</param>
		/// <param name="data">Item setup data with inputs and outputs.</param>
		[WsServiceMethod]
		ValidateResult Validate(GuidParam idItem, BoolParam initial, LibItemData data);
		/// <summary>
		/// Gets item picture as byte array.
		/// </summary>
		/// <param name="idItem">Id of the item.</param>
		/// <param name="data">Item data with setup.</param>
		/// <param name="pictWidth">Size width.</param>
		/// <param name="pictHeight">Size height.</param>
		[WsServiceMethod]
		byte[] GetPicture(GuidParam idItem, LibItemData data, IntParam pictWidth, IntParam pictHeight);
		/// <summary>
		/// Gets help picture from a resource location defined in an item.
		/// </summary>
		/// <param name="idItem">Id of the item.</param>
		[WsServiceMethod]
		byte[] GetHelpPicture(GuidParam idItem);

        /// <summary>
        /// Unlike the members above, this one has no WsServiceMethod attribute and takes a plain
        /// Guid instead of a GuidParam. It returns the same Scene2D type as IWsLibItem.GetPicture
        /// and takes no size. GetPicture above takes a width and height and returns a byte array
        /// instead.
        /// </summary>
        CI.SceneDrw2D.Scene2D GetScene2D(Guid idItem, LibItemData data);
        /// <summary>
        /// This returns the same WPF type as IWsLibItem.GetHelpPicture, while GetHelpPicture above
        /// returns a byte array. A BitmapImage that is not frozen can only be used on the thread
        /// that created it.
        /// </summary>
        System.Windows.Media.Imaging.BitmapImage GetHelpImage(Guid idItem);
        /// <summary>
        /// Create custom setup info.
        /// </summary>
        [WsServiceMethod]
        StringParam CreateInfoReport(GuidParam idItem, byte[] setup);
    }

	/// <summary>
	/// Describes base interface for an LibItem resource object.
	/// </summary>
	public interface IWsLibFactory<T> where T: IWsLibItem
	{
		/// <summary>
		/// Returns id of the item defined in study data.
		/// Static method.
		/// </summary>
		/// <param name="initData">Initialisation data.</param>
		Guid IdFromInitData(byte[] initData);
		/// <summary>
		/// Creates a resource object for LibItem.
		/// </summary>
		/// <param name="idItem">Id of the item.</param>
		T CreateType(Guid idItem);
	}

	/// <summary>
	/// Describes base interface for an LibItem resource object.
	/// </summary>
	public interface IWsLibItem : IDisposable
	{
		/// <summary>
		/// Gets defined items and password.
		/// </summary>
		LibItemDefine CreateDefine();
		/// <summary>
		/// Validates setup data.
		/// </summary>
		/// <param name="initial">Flag for setup state.</param>
		/// <param name="data">Data for validation.</param>
		ValidateResult Validate(bool initial, LibItemData data);
		/// <summary>
		/// Gets item picture.
		/// </summary>
		/// <param name="data">Item data with setup.</param>
		CI.SceneDrw2D.Scene2D GetPicture(LibItemData data);
		/// <summary>
		/// Gets icon image for an item.
		/// </summary>
		System.Windows.Media.Imaging.BitmapImage GetHelpPicture();
	}
}
