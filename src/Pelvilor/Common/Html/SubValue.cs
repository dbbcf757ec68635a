/*
 * Pairs a base part with a second part and hands both to SubSupValue.
 */
namespace Pelvilor.Common.Html;

public class SubValue : SubSupValue
{
	/// <summary>
	/// Plain strings become a Constant base and a Sub marked constant.
	/// </summary>
	public SubValue(string @base, string subscript) : base(new Constant(@base), new Sub(subscript, isConstant: true))
	{
	}

	public SubValue(IFormulaPart @base, IFormulaPart subscript) : base(@base, subscript)
	{
	}
}
