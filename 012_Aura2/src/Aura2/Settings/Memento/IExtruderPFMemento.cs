namespace Aura2.Settings.Memento;

/// <summary>
/// The stored values of a plastic-and-fiber extruder. The True members give the stored fields;
/// the plain names are what the extruder is built from, the same stored values.
/// </summary>
public interface IExtruderPFMemento
{
    string CutCode { get; }
    double FiberDelay { get; }
    int TrueExtruderIndex { get; }
    double TrueCutDistance { get; }
    double TrueExtraLengthF { get; }
    int TrueFanIndex { get; }
    bool TrueHasFan { get; }
    double TrueHeatupSpeed { get; }
    double TrueNozzleContactRadius { get; }
    double TrueNozzleContactRadiusExtended { get; }
    double TrueOffsetX { get; }
    double TrueOffsetY { get; }
    double TrueOffsetZ { get; }

    int ExtruderIndex => TrueExtruderIndex;
    double CutDistance => TrueCutDistance;
    double ExtraLengthF => TrueExtraLengthF;
    int FanIndex => TrueFanIndex;
    bool HasFan => TrueHasFan;
    double HeatupSpeed => TrueHeatupSpeed;
    double NozzleContactRadius => TrueNozzleContactRadius;
    double NozzleContactRadiusExtended => TrueNozzleContactRadiusExtended;
    double OffsetX => TrueOffsetX;
    double OffsetY => TrueOffsetY;
    double OffsetZ => TrueOffsetZ;
}
