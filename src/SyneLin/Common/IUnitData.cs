using System.Windows.Data;

namespace SyneLin.Common
{
	/// <summary>
	/// Mere holder for constants information
	/// </summary>
	public interface IUnitData
	{
		 int Id { get; }
		 string ShortCut { get; }
		 double Koef { get; }
		 /// <summary>
		 /// WPF binding converter for showing values in this unit.
		 /// </summary>
		 IValueConverter Converter { get;}

    }

}
