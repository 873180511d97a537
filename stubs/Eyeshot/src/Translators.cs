// Stand-in for devDept Eyeshot's file translators (devDept.Eyeshot.Translators): ReadSTL and
// ReadOBJ read their files for real into meshes; ReadSTEP reports STEP as unsupported.
using System.Globalization;
using System.Text;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace devDept.Eyeshot.Translators;

public class ProgressChangedEventArgs : EventArgs
{
    public ProgressChangedEventArgs(int progress)
    {
        Progress = progress;
    }

    public int Progress { get; }
}

/// <summary>
/// Common part of the readers: the file name, the entities read and the progress event.
/// DoWork reads the file and throws when it cannot.
/// </summary>
public abstract class FileReader
{
    protected FileReader(string fileName)
    {
        FileName = fileName;
    }

    public string FileName { get; }
    public Entity[] Entities { get; protected set; } = [];

    public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

    public abstract void DoWork();

    protected void ReportProgress(int progress)
    {
        ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progress));
    }

    protected static double ParseNumber(string text) => double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
}

/// <summary>
/// Reads binary and ASCII STL: one mesh per solid, three vertices of its own per facet.
/// </summary>
public class ReadSTL : FileReader
{
    public ReadSTL(string fileName) : base(fileName)
    {
    }

    public override void DoWork()
    {
        var bytes = File.ReadAllBytes(FileName);
        // A binary file is an 80-byte header, a triangle count and 50 bytes per triangle.
        Entities = bytes.Length >= 84 && 84 + 50L * BitConverter.ToUInt32(bytes, 80) == bytes.Length
            ? [ReadBinary(bytes)]
            : ReadAscii(Encoding.ASCII.GetString(bytes));
        ReportProgress(100);
    }

    private Mesh ReadBinary(byte[] bytes)
    {
        var count = (int)BitConverter.ToUInt32(bytes, 80);
        var vertices = new Point3D[count * 3];
        for (int t = 0; t < count; t++)
        {
            // Each record: normal (ignored), three vertices, attribute bytes.
            var offset = 84 + t * 50 + 12;
            for (int v = 0; v < 3; v++, offset += 12)
            {
                vertices[t * 3 + v] = new Point3D(BitConverter.ToSingle(bytes, offset),
                    BitConverter.ToSingle(bytes, offset + 4), BitConverter.ToSingle(bytes, offset + 8));
            }

            ReportProgress((int)(100L * t / count));
        }

        return new Mesh(vertices, Enumerable.Range(0, vertices.Length).ToArray());
    }

    private Entity[] ReadAscii(string text)
    {
        var meshes = new List<Entity>();
        var vertices = new List<Point3D>();
        var lines = text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            var words = lines[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }

            switch (words[0].ToLowerInvariant())
            {
                case "vertex" when words.Length >= 4:
                    vertices.Add(new Point3D(ParseNumber(words[1]), ParseNumber(words[2]), ParseNumber(words[3])));
                    break;
                case "endsolid":
                    AddMesh();
                    break;
                case "solid":
                case "facet":
                case "outer":
                case "endloop":
                case "endfacet":
                    break;
                default:
                    throw new InvalidDataException($"Unexpected STL line {i + 1} in {FileName}.");
            }

            ReportProgress((int)(100L * i / lines.Length));
        }

        AddMesh();
        return meshes.ToArray();

        void AddMesh()
        {
            if (vertices.Count % 3 != 0)
            {
                throw new InvalidDataException($"A facet of {FileName} does not have three vertices.");
            }

            if (vertices.Count > 0)
            {
                meshes.Add(new Mesh(vertices.ToArray(), Enumerable.Range(0, vertices.Count).ToArray()));
                vertices.Clear();
            }
        }
    }
}

/// <summary>
/// Reads the vertices and faces of a Wavefront OBJ file, one mesh per object or group (`o`, `g`)
/// holding the vertices its faces use; polygons are split into triangles around their first corner.
/// </summary>
public class ReadOBJ : FileReader
{
    public ReadOBJ(string fileName) : base(fileName)
    {
    }

    public override void DoWork()
    {
        var vertices = new List<Point3D>();
        var groups = new List<List<int>> { new() };
        var lines = File.ReadAllLines(FileName);
        for (int i = 0; i < lines.Length; i++)
        {
            var words = lines[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length >= 4 && words[0] == "v")
            {
                vertices.Add(new Point3D(ParseNumber(words[1]), ParseNumber(words[2]), ParseNumber(words[3])));
            }
            else if (words.Length >= 1 && (words[0] == "o" || words[0] == "g") && groups[^1].Count > 0)
            {
                groups.Add([]);
            }
            else if (words.Length >= 4 && words[0] == "f")
            {
                // A corner is "v", "v/vt", "v//vn" or "v/vt/vn"; negative indices count back from
                // the last vertex read.
                var corners = words.Skip(1).Select(word =>
                {
                    var index = int.Parse(word.Split('/')[0], CultureInfo.InvariantCulture);
                    return index < 0 ? vertices.Count + index : index - 1;
                }).ToArray();
                for (int c = 1; c + 1 < corners.Length; c++)
                {
                    groups[^1].AddRange([corners[0], corners[c], corners[c + 1]]);
                }
            }

            ReportProgress((int)(100L * i / lines.Length));
        }

        if (groups.SelectMany(triangles => triangles).Any(index => index < 0 || index >= vertices.Count))
        {
            throw new InvalidDataException($"A face of {FileName} names a vertex that does not exist.");
        }

        Entities = groups.Where(triangles => triangles.Count > 0).Select(triangles =>
        {
            var used = triangles.Distinct().ToList();
            var local = used.Select((vertex, index) => (vertex, index)).ToDictionary(pair => pair.vertex, pair => pair.index);
            return (Entity)new Mesh(used.Select(vertex => vertices[vertex]).ToArray(), triangles.Select(vertex => local[vertex]).ToArray());
        }).ToArray();
        ReportProgress(100);
    }
}

public enum LengthUnit
{
    millimeter,
    centimetre,
    meter,
    inch
}

/// <summary>
/// STEP needs a solid modelling kernel, which this stand-in does not have: DoWork reports the
/// file as unsupported.
/// </summary>
public class ReadSTEP : FileReader
{
    public ReadSTEP(string fileName) : base(fileName)
    {
    }

    public Block[] Blocks { get; } = [];
    public LengthUnit Units { get; } = LengthUnit.millimeter;
    public string ReadingText { get; } = string.Empty;
    public string ParsingBlocksText { get; } = string.Empty;

    public override void DoWork()
    {
        throw new NotSupportedException($"STEP files are not supported by the stand-in for devDept Eyeshot: {FileName}");
    }
}
