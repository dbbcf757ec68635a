/*
 * Contract for pairing a design item with picture and project byte data.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public interface IConDesignItemWithProject
	{
		ConDesignItem ConDesignItem { get; set; }
		byte[] PictureData { get; set; }
		byte[] Project { get; set; }
	}
}
