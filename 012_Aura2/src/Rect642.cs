/// <summary>
/// Immutable long-edged rectangle; centers truncate, so Left 0 and Right 5 give CenterX 2.
/// </summary>
internal readonly record struct Rect642(long Left, long Top, long Right, long Bottom)
{
    public long CenterX => (Left + Right) / 2;

    public long CenterY => (Top + Bottom) / 2;
}
