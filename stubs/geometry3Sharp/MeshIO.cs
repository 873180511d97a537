using System.Collections.Generic;

// Stand-ins for geometry3Sharp's mesh reading types: the builder that readers append meshes to,
// the read options and the read result.
namespace g3
{
    public interface IMeshBuilder
    {
        /// <summary>Starts a new mesh; the vertices and triangles appended next go to it.</summary>
        int AppendNewMesh();

        int AppendVertex(double x, double y, double z);

        int AppendTriangle(int i, int j, int k);
    }

    /// <summary>Builds one DMesh3 per solid read.</summary>
    public class DMesh3Builder : IMeshBuilder
    {
        public List<DMesh3> Meshes { get; } = new();

        public int AppendNewMesh()
        {
            Meshes.Add(new DMesh3());
            return Meshes.Count - 1;
        }

        public int AppendVertex(double x, double y, double z) => Meshes[^1].AppendVertex(x, y, z);

        public int AppendTriangle(int i, int j, int k) => Meshes[^1].AppendTriangle(i, j, k);
    }

    public class ReadOptions
    {
    }

    public enum IOCode
    {
        Ok = 0,
        FileAccessError = 1,
        UnknownFormatError = 2,
        FormatNotSupportedError = 3,
        FileParsingError = 4,
        GarbageDataError = 5
    }

    public struct IOReadResult
    {
        public IOCode code;
        public string message;

        public IOReadResult(IOCode code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public static readonly IOReadResult Ok = new IOReadResult(IOCode.Ok, "");
    }
}
