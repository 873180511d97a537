/// <summary>
/// Path segments of a model, plus whether the path closes.
/// </summary>
internal sealed record ModelPathInfo(System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.ModelPathSegmentD> Segments, bool IsClosed);
