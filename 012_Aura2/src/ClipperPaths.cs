/*
 * Groups three Clipper2 path sets; each starts empty rather than null and can be replaced.
 */
using Clipper2Lib;

internal sealed class ClipperPaths
{
    public Paths64 Outlines { get; set; } = new Paths64();

    public Paths64 Holes { get; set; } = new Paths64();

    public Paths64 Result { get; set; } = new Paths64();
}
