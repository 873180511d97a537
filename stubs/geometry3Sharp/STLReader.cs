using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

// Stand-in for geometry3Sharp's g3.STLReader: reads binary and ASCII STL into solids (three points
// per triangle) and hands each solid to BuildMesh, which subclasses may replace.
namespace g3
{
    public class STLReader
    {
        public class STLSolid
        {
            public string Name = "";
            public List<Vector3f> Vertices = new();
        }

        private readonly List<STLSolid> solids = new();

        public IOReadResult Read(BinaryReader reader, ReadOptions options, IMeshBuilder builder)
        {
            solids.Clear();
            var stream = reader.BaseStream;
            if (stream.Length - stream.Position < 84)
                return new IOReadResult(IOCode.FileParsingError, "binary STL shorter than its header");

            var header = reader.ReadBytes(80);
            uint count = reader.ReadUInt32();
            if ((stream.Length - stream.Position) / 50 < count)
                return new IOReadResult(IOCode.FileParsingError, $"binary STL announces {count} triangles but holds fewer");

            var solid = new STLSolid { Name = System.Text.Encoding.ASCII.GetString(header).TrimEnd('\0', ' ') };
            for (uint t = 0; t < count; t++)
            {
                reader.ReadBytes(12); // facet normal
                for (int v = 0; v < 3; v++)
                    solid.Vertices.Add(new Vector3f(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
                reader.ReadUInt16(); // attribute byte count
            }
            solids.Add(solid);
            return BuildMeshes(builder);
        }

        public IOReadResult Read(TextReader reader, ReadOptions options, IMeshBuilder builder)
        {
            solids.Clear();
            STLSolid solid = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var tokens = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0) continue;
                switch (tokens[0].ToLowerInvariant())
                {
                    case "solid":
                        solid = new STLSolid { Name = tokens.Length > 1 ? string.Join(" ", tokens, 1, tokens.Length - 1) : "" };
                        solids.Add(solid);
                        break;
                    case "vertex":
                        if (solid == null || tokens.Length < 4)
                            return new IOReadResult(IOCode.FileParsingError, "vertex outside a solid or with fewer than three coordinates");
                        if (!float.TryParse(tokens[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                            || !float.TryParse(tokens[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var y)
                            || !float.TryParse(tokens[3], NumberStyles.Float, CultureInfo.InvariantCulture, out var z))
                            return new IOReadResult(IOCode.FileParsingError, $"bad vertex line: {line.Trim()}");
                        solid.Vertices.Add(new Vector3f(x, y, z));
                        break;
                    case "facet":
                    case "outer":
                    case "endloop":
                    case "endfacet":
                    case "endsolid":
                        break;
                    default:
                        return new IOReadResult(IOCode.FileParsingError, $"unexpected STL line: {line.Trim()}");
                }
            }
            if (solids.Count == 0)
                return new IOReadResult(IOCode.FileParsingError, "no solid in ASCII STL");
            return BuildMeshes(builder);
        }

        private IOReadResult BuildMeshes(IMeshBuilder builder)
        {
            foreach (var solid in solids)
            {
                if (solid.Vertices.Count % 3 != 0)
                    return new IOReadResult(IOCode.FileParsingError, "a facet without three vertices");
                BuildMesh(solid, builder);
            }
            return IOReadResult.Ok;
        }

        /// <summary>Appends the solid as one mesh, equal points merged into one vertex.</summary>
        protected virtual void BuildMesh(STLSolid solid, IMeshBuilder builder)
        {
            builder.AppendNewMesh();
            var ids = new Dictionary<Vector3f, int>();
            int[] tri = new int[3];
            for (int i = 0; i < solid.Vertices.Count; i++)
            {
                var p = solid.Vertices[i];
                if (!ids.TryGetValue(p, out int id))
                {
                    id = builder.AppendVertex(p.x, p.y, p.z);
                    ids.Add(p, id);
                }
                tri[i % 3] = id;
                if (i % 3 == 2 && tri[0] != tri[1] && tri[1] != tri[2] && tri[0] != tri[2])
                    builder.AppendTriangle(tri[0], tri[1], tri[2]);
            }
        }
    }

    /// <summary>Stand-in for geometry3Sharp's g3.StandardMeshReader: picks the reader by format.</summary>
    public static class StandardMeshReader
    {
        public static IOReadResult ReadFile(string filename, ReadOptions options, IMeshBuilder builder)
        {
            using var stream = File.OpenRead(filename);
            return ReadFile(stream, Path.GetExtension(filename).TrimStart('.'), options, builder);
        }

        public static IOReadResult ReadFile(Stream stream, string sExtension, ReadOptions options, IMeshBuilder builder)
        {
            if (!string.Equals(sExtension, "stl", StringComparison.OrdinalIgnoreCase))
                return new IOReadResult(IOCode.FormatNotSupportedError, $"format {sExtension} is not read");
            var reader = new STLReader();
            bool binary = Util.IsBinaryStream(stream, 500);
            stream.Seek(0, SeekOrigin.Begin);
            if (binary)
            {
                using var binaryReader = new BinaryReader(stream, System.Text.Encoding.UTF8, true);
                return reader.Read(binaryReader, options, builder);
            }
            using var textReader = new StreamReader(stream, System.Text.Encoding.UTF8, true, 1024, true);
            return reader.Read(textReader, options, builder);
        }
    }

    public static class Util
    {
        /// <summary>
        /// True when one of the first bytes is a control character other than tab, CR or LF; the
        /// stream is left wherever the peek stopped.
        /// </summary>
        public static bool IsBinaryStream(Stream stream, int max_search_len = 500)
        {
            var buffer = new byte[max_search_len];
            int read = stream.Read(buffer, 0, max_search_len);
            for (int i = 0; i < read; i++)
            {
                byte b = buffer[i];
                if (b < 32 && b != 9 && b != 10 && b != 13)
                    return true;
            }
            return false;
        }
    }
}
