// The thickness-model halves that are not in this repository: how each model lays out its tracks
// for a thickness is shown nowhere, so each call is a labelled stand-in (see HiddenMember in
// src/HiddenValues.cs) that throws NotSupportedException naming it.
internal sealed partial class QuadraticThicknessModel
{
    internal override TrackLayoutDraft ComputeLayout(long thicknessUM, long trackCount) => throw HiddenMember.Of("QuadraticThicknessModel.ComputeLayout");
    internal override long GetTrackCount(long thicknessUM) => throw HiddenMember.Of("QuadraticThicknessModel.GetTrackCount");
}

internal sealed partial class WrappedThicknessModel
{
    internal override TrackLayoutDraft ComputeLayout(long thicknessUM, long trackCount) => throw HiddenMember.Of("WrappedThicknessModel.ComputeLayout");
    internal override long GetTrackCount(long thicknessUM) => throw HiddenMember.Of("WrappedThicknessModel.GetTrackCount");
}

internal sealed partial class OffsetThicknessModel
{
    internal override TrackLayoutDraft ComputeLayout(long thicknessUM, long trackCount) => throw HiddenMember.Of("OffsetThicknessModel.ComputeLayout");
    internal override long GetTrackCount(long thicknessUM) => throw HiddenMember.Of("OffsetThicknessModel.GetTrackCount");
}

internal sealed partial class ShiftedThicknessModel
{
    internal override TrackLayoutDraft ComputeLayout(long thicknessUM, long trackCount) => throw HiddenMember.Of("ShiftedThicknessModel.ComputeLayout");
    internal override long GetTrackCount(long thicknessUM) => throw HiddenMember.Of("ShiftedThicknessModel.GetTrackCount");
}

internal sealed partial class CappedThicknessModel
{
    internal override TrackLayoutDraft ComputeLayout(long thicknessUM, long trackCount) => throw HiddenMember.Of("CappedThicknessModel.ComputeLayout");
    internal override long GetTrackCount(long thicknessUM) => throw HiddenMember.Of("CappedThicknessModel.GetTrackCount");
}
