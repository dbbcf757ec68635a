/*
 * Wraps an existing feature so a caller can see whether it is available, mark it as requested and
 * track its seat limits. The identity values (id, name, type, modules) are read straight from the
 * wrapped feature. Availability is fixed when the object is built. The requested flag and the two
 * seat counts can change, and each change raises PropertyChanged so bound views refresh.
 */
using System.ComponentModel;
using PrideZa.License.Seat;

namespace Licensing;

#nullable enable
internal class RequestedFeature : IRequestedFeature, IFeature, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    public FeatureId Id => _feature.Id;

    public string FeatureName => _feature.FeatureName;

    public FeatureType Type => _feature.Type;

    public int[]? Modules => _feature.Modules;

    /// <summary>
    /// Has no setter and raises no notification, because its value is set only in the constructor.
    /// </summary>
    public bool Available => _available;

    public bool Requested
    {
        get => _requested;
        // Raises PropertyChanged on every assignment, even when the new value equals the old one.
        set
        {
            _requested = value;
            OnPropertyChanged(nameof(Requested));
        }
    }

    public int MaxSeatNumber
    {
        get => _maxSeatNumber;
        set
        {
            _maxSeatNumber = value;
            OnPropertyChanged(nameof(MaxSeatNumber));
        }
    }

    public int CurrentlyUsedSeatNumber
    {
        get => _currentlyUsedSeatNumber;
        set
        {
            _currentlyUsedSeatNumber = value;
            OnPropertyChanged(nameof(CurrentlyUsedSeatNumber));
        }
    }

    private readonly IFeature _feature;
    private readonly bool _available;
    private bool _requested;
    private int _maxSeatNumber;
    int _currentlyUsedSeatNumber;

    public RequestedFeature(IFeature feature, bool available, bool requested, int maxSeatNumber, int currentlyUsedSeatNumber)
    {
        _feature = feature;
        _available = available;
        _requested = requested;
        _maxSeatNumber = maxSeatNumber;
        _currentlyUsedSeatNumber = currentlyUsedSeatNumber;
    }

    /// <summary>
    /// Wraps the bare id in a new Feature, so the name, type and modules all come from that
    /// Feature.
    /// </summary>
    public RequestedFeature(FeatureId featureId, bool available, bool requested, int maxSeatNumber, int currentlyUsedSeatNumber)
        : this(new Feature(featureId), available, requested, maxSeatNumber, currentlyUsedSeatNumber)
    {
    }

    protected void OnPropertyChanged(string propertyName)
    {
        // The null-conditional call means nothing happens when no handler is subscribed.
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
