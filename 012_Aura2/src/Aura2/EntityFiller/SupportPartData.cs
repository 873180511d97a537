using System.Collections.Generic;

namespace Aura2.EntityFiller;

/// <summary>
/// Represents a class that defines for a part the attribute of support blocker and enforcer volume and model occupied area.
/// </summary>
/// <remarks>
/// The SupportPartData class provides properties for accessing the part's geometry bounding box, supported blocker area, supported enforcer area, and model occupied area.
/// </remarks>
public class SupportPartData
{
    #region backing variable
    /// <summary>
    /// Part index is kept as given; this class does not check it against any list of parts.
    /// </summary>
    private readonly int _partIndex;
    private readonly Aura.Engine.Util.GeometryBasics.BoundingBox _partBoundingBox;
    /// <summary>
    /// Each area is a list of polygons, each polygon a list of rings of scaled points, so one part
    /// can hold several disjoint regions with holes.
    /// </summary>
    private readonly List<List<List<Geometry.ScaledPoint>>> _modelOccupiedArea;
    private readonly List<List<List<Geometry.ScaledPoint>>> _supportBlocker;
    private readonly List<List<List<Geometry.ScaledPoint>>> _supportEnforcer;
    #endregion

    #region Properties
    /// <summary>
    /// Gets the part index associated with the object.
    /// </summary>
    public int PartIndex => _partIndex;

    /// <summary>
    /// Gets the bounding box of the part that contains the entire geometry of the part.
    /// </summary>
    public Aura.Engine.Util.GeometryBasics.BoundingBox PartBoundingBox => _partBoundingBox;

    /// <summary>
    /// Gets the model occupied area.
    /// </summary>
    public List<List<List<Geometry.ScaledPoint>>> ModelOccupiedArea => _modelOccupiedArea;

    /// <summary>
    /// Gets the support restrictions of the part.
    /// </summary>
    public List<List<List<Geometry.ScaledPoint>>> SupportBlocker => _supportBlocker;

    /// <summary>
    /// Gets the enforcers for the support of this part.
    /// </summary>
    public List<List<List<Geometry.ScaledPoint>>> SupportEnforcer => _supportEnforcer;
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="SupportPartData"/> class.
    /// </summary>
    /// <param name="partIndex"> The part index associated with this object.</param>
    /// <param name="modelOccupiedArea"> The model occupied area of the given part.</param>
    /// <param name="supportBlocker"> The support blocker regions of the given part.</param>
    /// <param name="supportEnforcer"> The support enforcer regions of the given part.</param>
    /// <param name="partBoundingBox"> The bounding box of the given part</param>
    public SupportPartData(int partIndex, List<List<List<Geometry.ScaledPoint>>> modelOccupiedArea, List<List<List<Geometry.ScaledPoint>>> supportBlocker, List<List<List<Geometry.ScaledPoint>>> supportEnforcer, Aura.Engine.Util.GeometryBasics.BoundingBox? partBoundingBox = default)
    {
        _partIndex = partIndex;
        // The default is null and the null-forgiving operator only silences the warning, so
        // PartBoundingBox can still be null when the caller omits it.
        _partBoundingBox = partBoundingBox!;
        // A null area becomes an empty list, so readers can enumerate ModelOccupiedArea,
        // SupportBlocker and SupportEnforcer without null checks.
        _modelOccupiedArea = modelOccupiedArea ?? new List<List<List<Geometry.ScaledPoint>>>();
        // The lists are stored by reference, so later changes by the caller show through these
        // properties.
        _supportBlocker = supportBlocker ?? new List<List<List<Geometry.ScaledPoint>>>();
        _supportEnforcer = supportEnforcer ?? new List<List<List<Geometry.ScaledPoint>>>();
    }
    #endregion
}
