/*
 * Models one infill node as an ordered chain of segments, with links between neighbouring segments
 * inside the node and links to segments in other nodes. Lines, inner connections and outer
 * connections each live in a private mutable collection, and callers only see them through
 * read-only properties. Every mutating method changes the private collection and then assigns a
 * new read-only wrapper over it to the property. TryAppendLineWithInnerConnections joins these
 * steps: it appends a segment and records its start-to-start and end-to-end links to the previous
 * segment.
 */
using System.Collections.ObjectModel;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public class InfillNode
{
    private readonly List<Segment> _lines;
    public ReadOnlyCollection<Segment> Lines { get; private set; }

    private readonly List<Connection> _connections;
    public ReadOnlyCollection<Connection> Connections { get; private set; }

    /// <summary>
    /// Key is a segment pair plus the end they are joined at; the value is the segment list that
    /// joins them.
    /// </summary>
    private readonly Dictionary<SegmentPairConnection, List<Segment>> _segmentsForConnection;
    public ReadOnlyDictionary<SegmentPairConnection, List<Segment>> InnerConnection { get; private set; }

    /// <summary>
    /// Only stored here: adding or removing lines does not update it.
    /// </summary>
    private int _lengthUM;
    public int LengthUM
    {
        get => _lengthUM;
        set => _lengthUM = value;
    }
    

    public InfillNode()
    {
        _lines = new List<Segment>();
        Lines = new ReadOnlyCollection<Segment>(_lines);
        
        _connections = new List<Connection>();
        Connections = new ReadOnlyCollection<Connection>(_connections);
        
        _segmentsForConnection = new Dictionary<SegmentPairConnection, List<Segment>>();
        InnerConnection = new ReadOnlyDictionary<SegmentPairConnection, List<Segment>>(_segmentsForConnection);
    }

    public void AddLine(Segment line)
    {
        _lines.Add(line);
        Lines = new ReadOnlyCollection<Segment>(_lines);
    }

    /// <summary>
    /// Appends only when previousLine equals the current last line, so the chain stays ordered; an
    /// empty node or a mismatch returns false and leaves the node unchanged.
    /// </summary>
    public bool TryAppendLineWithInnerConnections(Segment previousLine, Segment line, List<Segment> segmentsForStart, List<Segment> segmentsForEnd)
    {
        if(!_lines.Any() || !_lines.Last().Equals(previousLine))
        {
            return false;
        }
        AddLine(line);
        AddInnerConnectionToStart(previousLine, line, segmentsForStart);
        AddInnerConnectionToEnd(previousLine, line, segmentsForEnd);
        return true;
    }

    public void RemoveLine(Segment line)
    {
        // List.Remove drops only the first equal segment and does nothing if the segment is
        // absent.
        _lines.Remove(line);
        Lines = new ReadOnlyCollection<Segment>(_lines);
    }

    /// <summary>
    /// Both ends of the key are flagged Start. Dictionary.Add throws if an equal key already
    /// exists, so adding the same pair twice fails.
    /// </summary>
    public void AddInnerConnectionToStart(Segment from, Segment to, List<Segment> segmentsForStart)
    {
        var segmentPairConnection = new SegmentPairConnection
        {
            From = (from, StartFlag.Start),
            To = (to, StartFlag.Start),
        };
        _segmentsForConnection.Add(segmentPairConnection, segmentsForStart);
        InnerConnection = new ReadOnlyDictionary<SegmentPairConnection, List<Segment>>(_segmentsForConnection);
    }
    
    /// <summary>
    /// Mirrors AddInnerConnectionToStart with both ends flagged End, so one segment pair can hold
    /// one start link and one end link at the same time.
    /// </summary>
    public void AddInnerConnectionToEnd(Segment from, Segment to, List<Segment> segmentsForEnd)
    {
        var segmentPairConnection = new SegmentPairConnection
        {
            From = (from, StartFlag.End),
            To = (to, StartFlag.End),
        };
        _segmentsForConnection.Add(segmentPairConnection, segmentsForEnd);
        InnerConnection = new ReadOnlyDictionary<SegmentPairConnection, List<Segment>>(_segmentsForConnection);
    }

    public void RemoveInnerConnection(SegmentPairConnection segmentPairConnection)
    {
        // Linear scan with the key type's Equals; the comparison with the default key below tells
        // a match from no match.
        var anyKeyValue = _segmentsForConnection.FirstOrDefault(it => it.Key.Equals(segmentPairConnection));
        if(anyKeyValue.Key.Equals(default(SegmentPairConnection)))
        {
            return;
        }
        _segmentsForConnection.Remove(anyKeyValue.Key);
        InnerConnection = new ReadOnlyDictionary<SegmentPairConnection, List<Segment>>(_segmentsForConnection);
    }

    /// <summary>
    /// Unlike the Start and End helpers below, the caller sets each end's flag, so a start can be
    /// linked to an end. The target tuple also names the node that owns the target segment.
    /// </summary>
    public void AddConnection((StartFlag StartFlag, Segment Segment) from, (StartFlag StartFlag, Segment Segment, InfillNode Node) to,
        List<Segment> segments)
    {
        var connection = new Connection
        {
            From = from,
            To = to,
            Segments = segments,
        };
        _connections.Add(connection);
        Connections = new ReadOnlyCollection<Connection>(_connections);
    }

    public void AddConnectionForStart(Segment from, Segment to, InfillNode nodeTo, List<Segment> segments)
    {
        var connection = new Connection
        {
            From = (StartFlag.Start, from),
            To = (StartFlag.Start, to, nodeTo),
            Segments = segments,
        };
        _connections.Add(connection);
        Connections = new ReadOnlyCollection<Connection>(_connections);
    }

    public void AddConnectionForEnd(Segment from, Segment to, InfillNode nodeTo, List<Segment> segments)
    {
        var connection = new Connection
        {
            From = (StartFlag.End, from),
            To = (StartFlag.End, to, nodeTo),
            Segments = segments,
        };
        _connections.Add(connection);
        Connections = new ReadOnlyCollection<Connection>(_connections);
    }

    public void RemoveConnection(Connection connection)
    {
        // Null here means no stored connection equals the argument, and the list is left
        // unchanged.
        var anyKeyValue = _connections.FirstOrDefault(it => it.Equals(connection));
        if(anyKeyValue == null)
        {
            return;
        }
        _connections.Remove(anyKeyValue);
        Connections = new ReadOnlyCollection<Connection>(_connections);
    }
}
