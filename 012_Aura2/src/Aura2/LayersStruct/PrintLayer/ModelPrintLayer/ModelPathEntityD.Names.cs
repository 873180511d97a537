using System;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer;

/// <summary>
/// The names the model path entities (ModelWallEntityD, ModelFillEntityD) use for members that the
/// geometry and settings types hold under other names.
/// </summary>
public static class ModelPathEntityNames
{
    extension(ModelPathSegmentD segment)
    {
        public double Length => segment.LengthMM;

        /// <summary>
        /// Height of the segment in millimetres; setting it moves both ends.
        /// </summary>
        public double Z
        {
            get => segment.StartPoint.Z;
            set => segment.SetZMM(value);
        }

        public void SetZ(double zMM) => segment.SetZMM(zMM);

        public ModelPathPointD ToPoint() => segment.StartPoint;

        /// <summary>
        /// The segment's own speed, smoothed where it was smoothed; null when it has none.
        /// </summary>
        public double? SpeedMMperSec => segment.SmoothSpeed ?? segment.Speed;

        /// <summary>
        /// A segment may be joined with its neighbours unless its generated structure is kept.
        /// </summary>
        public bool CanExtend => !segment.PreserveGeneratedPathStructure;
    }

    extension(ModelPathPointD point)
    {
        public double DistToPoint(ModelPathPointD other) => point.DistanceTo(other);

        public ScaledPoint ToScaledPoint() => new(
            (long)Math.Round(point.X * ScaledPoint.MicronsPerMillimetre),
            (long)Math.Round(point.Y * ScaledPoint.MicronsPerMillimetre),
            (long)Math.Round(point.Z * ScaledPoint.MicronsPerMillimetre));
    }

    extension(ScaledPoint point)
    {
        public ModelPathPointD ToModelPathPoint() => new(
            point.X / ScaledPoint.MicronsPerMillimetre,
            point.Y / ScaledPoint.MicronsPerMillimetre,
            point.Z / ScaledPoint.MicronsPerMillimetre);
    }

    extension(MarkerPartData marker)
    {
        public System.Collections.Generic.List<Position> Points => marker.Positions;
    }

    extension(SessionSet sessionSet)
    {
        /// <summary>
        /// Body walls are printed with the wall plastic slot, model supports with the support slot.
        /// </summary>
        public ISEMPPPlastic ModelBodySlot => sessionSet.InsetPlasticSlot;
        public ISEMPPPlastic ModelSupportSlot => sessionSet.SupportSlot;

        public ISEMPPPlastic GetSupportPrintSettings() => sessionSet.SupportSlot;
        public ISEMPPPlastic GetMaterialPrintSettings() => sessionSet.InfillSolidSlot;

        /// <summary>
        /// The line sizes per entity kind.
        /// </summary>
        public ModelCuttingSettings CuttingSettings => new(sessionSet.EntityTypeSizes);

        /// <summary>
        /// Stand-in: the D-printer (model body and support) profile is not part of this repository's
        /// settings store, so reading it throws.
        /// </summary>
        public FASCProfile FASCProfile =>
            throw new NotSupportedException("Stand-in: the D-printer profile (FASCProfile) is not in this repository's settings.");

        /// <summary>
        /// Stand-in: the D-printer's support settings are not in this repository's settings store.
        /// </summary>
        public ModelSupportSettings GetModelSupportSettings() =>
            throw new NotSupportedException("Stand-in: the D-printer support settings (SupportPattern) are not in this repository's settings.");
    }

    extension(Aura.Models.Entities.PrintData.EntityTypeSize size)
    {
        public double InitialWidth => size.FirstLayerWidth;
        public double InitialHeight => size.FirstLayerHeight;
        public double MainWidth => size.Width;
        public double MainHeight => size.Height;
    }
}

/// <summary>
/// The line sizes the model fill entities are cut with.
/// </summary>
public sealed class ModelCuttingSettings(
    System.Collections.Generic.Dictionary<SettingsDB.EntityType, Aura.Models.Entities.PrintData.EntityTypeSize>? typeSizes)
{
    public System.Collections.Generic.Dictionary<SettingsDB.EntityType, Aura.Models.Entities.PrintData.EntityTypeSize>? TypeSizes { get; } = typeSizes;
}

/// <summary>
/// The D-printer's support settings.
/// </summary>
public sealed class ModelSupportSettings
{
    public SupportPattern SupportPattern { get; init; }
}

public enum SupportPattern
{
    Lines,
    Zigzag
}

/// <summary>
/// How a loop's start or its per-layer offset is mixed: at a random place or at a fixed fraction.
/// </summary>
public enum MixingType
{
    None,
    RandomPosition,
    FixedValue
}

/// <summary>
/// The D-printer profile the model wall entities print with: speeds in mm/s, widths in µm, the
/// minimum layer times and the seam mixing of the loops.
/// </summary>
public sealed class FASCProfile
{
    public int SpeedFirstLayer { get; init; }
    public int SpeedInners { get; init; }
    public int SpeedSupports { get; init; }
    public double WidthFirstLayerInners { get; init; }
    public double WidthInners { get; init; }
    public double WidthFirstLayerSupports { get; init; }
    public double WidthSupports { get; init; }
    public int MinLayerTimeFirstLayer { get; init; }
    public int MinLayerTimeDistance { get; init; }
    public int MinLayerTimeSpeedInners { get; init; }
    public int MinLayerTimeSpeedSupports { get; init; }
    public bool IsPolygonStartMixing { get; init; }
    public MixingType PolygonStartMixingType { get; init; }
    public double PolygonStartMixingFVPosition { get; init; }
    public bool IsPolygonZMixing { get; init; }
    public MixingType PolygonZ1MixingType { get; init; }
    public double PolygonZ1MixingFVPosition { get; init; }
    /// <summary>
    /// Seam gap of a closed loop as a fraction of the line width.
    /// </summary>
    public double Offset { get; init; }
    public int SupportsMode { get; init; }
}

public sealed partial class ModelWallEntityD
{
    /// <summary>
    /// Tolerances in millimetres within which two loops count as the same loop.
    /// </summary>
    private static class Constants
    {
        internal const double NeighborPointTolerance = SurfaceGeometryD.SafetyOffsetMM;
        internal const double PolygonLengthTolerance = SurfaceGeometryD.SafetyOffsetMM;
    }

    /// <summary>
    /// Millimetres of filament per millimetre of wall: the line's cross-section (width times layer
    /// height) over the filament's.
    /// </summary>
    private double CalculateFilamentRatio(bool isFirstLayer)
    {
        var profile = _sessionSet.FASCProfile;
        var widthMM = (IsBody
            ? (isFirstLayer ? profile.WidthFirstLayerInners : profile.WidthInners)
            : (isFirstLayer ? profile.WidthFirstLayerSupports : profile.WidthSupports)) / 1000.0;
        var diameterMM = Slot.Plastic.FilamentDiameter.Total;
        return widthMM * (LayerHeightUM / 1000.0) / (Math.PI * diameterMM * diameterMM / 4);
    }

    /// <summary>
    /// The slot plastic's extrusion multiplier.
    /// </summary>
    private double FilamentCorrection => Slot.Plastic.ExtrusionMultiplierP.Total;
}
