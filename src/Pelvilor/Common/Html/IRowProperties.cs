/*
 * Supplies the class attribute value for one HTML report row.
 */
using System.Xml.Serialization;

namespace Pelvilor.Common.Html {
	public interface IRowProperties {
		string Class { get; }
	}
}
