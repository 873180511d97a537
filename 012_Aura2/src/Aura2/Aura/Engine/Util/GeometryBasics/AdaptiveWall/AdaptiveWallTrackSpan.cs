/*
 * Holds one span of a track between two variable-width points, with its inset level, nominal width
 * and a set of optional per-span values, and is built once through an object initializer. Every
 * value except Priority sits in a readonly field reachable only through an init accessor, so it is
 * fixed once construction ends. Priority alone has a setter and can change later. Nullable values
 * stay null unless the initializer supplies them, and the five index fields and Priority start at
 * -1. The class has no methods, so all behaviour lives with its callers.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public sealed class AdaptiveWallTrackSpan
{
    /// <summary>
    /// Start and End are stored exactly as given; nothing checks that they are non-null or that
    /// they differ.
    /// </summary>
    private readonly AdaptiveWallVariableWidthPoint start;

    private readonly AdaptiveWallVariableWidthPoint end;

    private readonly int insetIndex;

    private readonly bool isCenterTrack;

    /// <summary>
    /// A plain long with no check, so it reads 0 when the initializer omits it.
    /// </summary>
    private readonly long nominalWidthUM;

    /// <summary>
    /// The nullable fields use null to mean the initializer gave no value, so callers must test
    /// HasValue before reading them.
    /// </summary>
    private readonly int? speed;

    private readonly int? leftBound;

    private readonly int? rightBound;

    private readonly int? layerIndex;

    private readonly double? leftScale;

    private readonly double? rightScale;

    /// <summary>
    /// An omitted WidthSettings or SpanOptions holds its enum's zero value rather than a missing
    /// marker.
    /// </summary>
    private readonly DirectionKind widthSettings;

    private readonly int? maxSpeed;

    /// <summary>
    /// The field initializer runs before any init accessor, so an index in the object initializer
    /// replaces this -1. An index that is left out stays -1.
    /// </summary>
    private readonly int firstIndex = -1;

    private readonly int secondIndex = -1;

    private readonly int thirdIndex = -1;

    private readonly int fourthIndex = -1;

    private readonly int fifthIndex = -1;

    private readonly bool isLeftEdge;

    private readonly bool isRightEdge;

    private readonly ConnectionKind spanOptions;

    /// <summary>
    /// This is the only field that is not readonly. All holders of the same instance see a change
    /// to it.
    /// </summary>
    private int priority = -1;

    public AdaptiveWallVariableWidthPoint Start
    {
        get
        {
            return start;
        }
        // Init accessors can only run during object initialization, which keeps the fields
        // readonly afterwards.
        init
        {
            start = value;
        }
    }

    public AdaptiveWallVariableWidthPoint End
    {
        get
        {
            return end;
        }
        init
        {
            end = value;
        }
    }

    public int InsetIndex
    {
        get
        {
            return insetIndex;
        }
        init
        {
            insetIndex = value;
        }
    }

    public bool IsCenterTrack
    {
        get
        {
            return isCenterTrack;
        }
        init
        {
            isCenterTrack = value;
        }
    }

    public long NominalWidthUM
    {
        get
        {
            return nominalWidthUM;
        }
        init
        {
            nominalWidthUM = value;
        }
    }

    public int? Speed
    {
        get
        {
            return speed;
        }
        init
        {
            speed = value;
        }
    }

    internal int? LeftBound
    {
        get
        {
            return leftBound;
        }
        init
        {
            leftBound = value;
        }
    }

    internal int? RightBound
    {
        get
        {
            return rightBound;
        }
        init
        {
            rightBound = value;
        }
    }

    internal int? LayerIndex
    {
        get
        {
            return layerIndex;
        }
        init
        {
            layerIndex = value;
        }
    }

    internal double? LeftScale
    {
        get
        {
            return leftScale;
        }
        init
        {
            leftScale = value;
        }
    }

    internal double? RightScale
    {
        get
        {
            return rightScale;
        }
        init
        {
            rightScale = value;
        }
    }

    internal DirectionKind WidthSettings
    {
        get
        {
            return widthSettings;
        }
        init
        {
            widthSettings = value;
        }
    }

    internal int? MaxSpeed
    {
        get
        {
            return maxSpeed;
        }
        init
        {
            maxSpeed = value;
        }
    }

    internal int FirstIndex
    {
        get
        {
            return firstIndex;
        }
        init
        {
            firstIndex = value;
        }
    }

    internal int SecondIndex
    {
        get
        {
            return secondIndex;
        }
        init
        {
            secondIndex = value;
        }
    }

    internal int ThirdIndex
    {
        get
        {
            return thirdIndex;
        }
        init
        {
            thirdIndex = value;
        }
    }

    internal int FourthIndex
    {
        get
        {
            return fourthIndex;
        }
        init
        {
            fourthIndex = value;
        }
    }

    internal int FifthIndex
    {
        get
        {
            return fifthIndex;
        }
        init
        {
            fifthIndex = value;
        }
    }

    internal bool IsLeftEdge
    {
        get
        {
            return isLeftEdge;
        }
        init
        {
            isLeftEdge = value;
        }
    }

    internal bool IsRightEdge
    {
        get
        {
            return isRightEdge;
        }
        init
        {
            isRightEdge = value;
        }
    }

    internal ConnectionKind SpanOptions
    {
        get
        {
            return spanOptions;
        }
        init
        {
            spanOptions = value;
        }
    }

    internal int Priority
    {
        get
        {
            return priority;
        }
        // Any int is accepted with no range check, so a caller can set it back to the -1 start
        // value.
        set
        {
            priority = value;
        }
    }
}
