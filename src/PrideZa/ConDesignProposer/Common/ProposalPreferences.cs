/*
 * Describes the criteria a proposal search is filtered by. These are an optional required
 * typology, a code string, and eight tri-state switches. Each switch either ignores its feature or
 * requires or forbids it.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class ProposalPreferences
	{
		/// <summary>
		/// Every switch starts at Ignore, the typology at null and the code at empty, so a fresh
		/// instance reports IsEmpty as true.
		/// </summary>
		public ProposalPreferences()
		{
			RequiredTypology = null;
			Bolted = TripleStateButton.Ignore;
			Welded = TripleStateButton.Ignore;
			Cleat = TripleStateButton.Ignore;
			Anchor = TripleStateButton.Ignore;
			Modification = TripleStateButton.Ignore;
			Moment = TripleStateButton.Ignore;
			Shear = TripleStateButton.Ignore;
			Truss = TripleStateButton.Ignore;
			Code = string.Empty;
		}

		public ConTypology RequiredTypology { get; set; }

		public TripleStateButton Bolted { get; set; }

		public TripleStateButton Welded { get; set; }

		public TripleStateButton Cleat { get; set; }

		public TripleStateButton Anchor { get; set; }

		public TripleStateButton Modification { get; set; }

		public TripleStateButton Moment { get; set; }

		public TripleStateButton Shear { get; set; }

		public TripleStateButton Truss { get; set; }

		public string Code { get; set; }

		/// <summary>
		/// True only when no criterion is active; a code of only spaces, such as "  ", still counts
		/// as empty.
		/// </summary>
		public bool IsEmpty => string.IsNullOrWhiteSpace(Code)
			&& Welded == TripleStateButton.Ignore
			&& Bolted == TripleStateButton.Ignore
			&& Cleat == TripleStateButton.Ignore
			&& Anchor == TripleStateButton.Ignore
			&& Modification == TripleStateButton.Ignore
			&& Moment == TripleStateButton.Ignore
			&& Shear == TripleStateButton.Ignore
			&& Truss == TripleStateButton.Ignore
			&& RequiredTypology == null;

		public override string ToString()
		{
			if (IsEmpty)
			{
				return "empty filter";
			}

			// Only the typology, code, bolted, welded, cleat and anchor settings appear in this
			// text.
			return $"required typology = {RequiredTypology?.ToString() ?? "none"}, code = {Code}, bolted = {Bolted}, welded = {Welded}, cleat = {Cleat}, anchoring = {Anchor}";
		}
	}
}
