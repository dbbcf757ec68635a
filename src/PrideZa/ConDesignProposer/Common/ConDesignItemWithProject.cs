/*
 * Holds a design item together with its picture bytes and project bytes.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class ConDesignItemWithProject : IConDesignItemWithProject
	{
		public ConDesignItem ConDesignItem { get; set; }

		public byte[] PictureData { get; set; }

		public byte[] Project { get; set; }
	}
}
