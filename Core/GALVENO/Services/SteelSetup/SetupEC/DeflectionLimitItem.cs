using PrideZa.NotificationBase.Vm;

namespace GALVENO.Services.SteelSetup.SetupEC
{
  /// <summary>
  /// The deflection limit of a kind of member, as the span over the deflection (200 for L/200).
  /// </summary>
  public class DeflectionLimitItem : BindableBase
  {
    private double limit;

    public DeflectionLimitItem(string memberType, double limit)
    {
      MemberType = memberType;
      this.limit = limit;
    }

    public DeflectionLimitItem(DeflectionLimitItem source)
      : this(source.MemberType, source.Limit)
    {
    }

    public string MemberType { get; }

    public double Limit
    {
      get { return limit; }
      set
      {
        limit = value;
        RaisePropertyChanged(nameof(Limit));
      }
    }
  }
}
