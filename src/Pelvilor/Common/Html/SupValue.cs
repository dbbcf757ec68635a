/*
 * Pairs a base part with a second part and hands both to SubSupValue.
 */
namespace Pelvilor.Common.Html;

public class SupValue : SubSupValue
{
	/// <summary>
	/// Plain strings become a Constant base and a Sup marked constant.
	/// </summary>
	public SupValue(string @base, string subscript) : base(new Constant(@base), new Sup(subscript, isConstant: true))
	{
	}
	public SupValue(IFormulaPart @base, IFormulaPart subscript) : base(@base, subscript)
	{
	}
}
