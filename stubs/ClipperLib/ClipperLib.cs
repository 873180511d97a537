// Stand-in for ClipperLib (Clipper v1). The engine does its clipping with Clipper2; from v1 it
// names only the join type of an offset and imports the Clipper class statically.
namespace ClipperLib
{
    public enum JoinType { jtSquare, jtRound, jtMiter }

    public static class Clipper
    {
    }
}
