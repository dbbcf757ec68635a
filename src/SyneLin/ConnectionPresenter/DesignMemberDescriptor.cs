using CI.Common.CheckMember;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// Describes one design member at a connection: its position and two offsets. The offsets can
	/// change after construction, while the member and position cannot.
	/// </summary>
	public class DesignMemberDescriptor
	{
		public DesignMemberDescriptor(IDesignMember designMember, double connectionPointPosition, double offset1, double offset2)
		{
			DesignMember = designMember;
			ConnectionPointPosition = connectionPointPosition;
			Offset1 = offset1;
			Offset2 = offset2;
		}

		public IDesignMember DesignMember { get; }

		public double ConnectionPointPosition { get; }

		public double Offset1 { get; set; }

		public double Offset2 { get; set; }
	}
}
