/*
 * Holds an open path as a start point followed by an ordered list of segments, with each segment's
 * concrete type preserved in JSON.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace PrideZa.CssData.Shapes;

public class Polyline
{
    public required Point2D StartPoint { get; init; }
    
    // Serialize a list of interface types
    [JsonConverter(typeof(InterfaceListConverter<Segment, SegmentConverter>))]
    public required List<Segment> Segments { get; init; }
    

    [SetsRequiredMembers]
    public Polyline(Point2D startPoint, List<Segment> segments)
    {
        StartPoint = startPoint;
        Segments = segments;
    }

    /// <summary>
    /// Gives a default start point and an empty segment list, so the required members are set.
    /// </summary>
    [SetsRequiredMembers]
    public Polyline() : this(new Point2D(), new List<Segment>()) { }
}
