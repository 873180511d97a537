/*
 * Turns one Eyeshot mesh into a plain buffer structure of vertex positions, normals, UVs, triangle
 * indices, a hex colour and the scale used. The constructor converts the mesh to a FastMesh and
 * multiplies every position by the scale. It then builds the BufferGeometryData struct, which is
 * the only state the instance holds. The two Get methods serialize that struct with
 * System.Text.Json, either as indented text or as a detached JsonElement. The component counts are
 * stored as given and are never checked against the array lengths.
 */
using System.Drawing;
using System.Text.Json;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Entity = devDept.Eyeshot.Entities.Entity;
using Mesh = devDept.Eyeshot.Entities.Mesh;

#pragma warning disable CS8981
namespace Eyeshot.Utils.Entities;

public class GeometryData
{
    private BufferGeometryData _bufferGeometryEntity;
    
    public GeometryData(Mesh mesh, double scale, int positionNumComponents = 3, int normalNumComponents = 3, int uvNumComponents = 2)
    {
        var fastMesh = mesh.ConvertToFastMesh(true, false);
        
        if (fastMesh == null)
        {
            throw new ArgumentNullException(nameof(mesh), "Mesh conversion to FastMesh resulted in null.");
        }

        // Each coordinate is multiplied in double precision and then narrowed to float. For
        // example, 2.5 with scale 25.4 gives 63.5f. STL and OBJ loading passes a scale of 1, which
        // leaves the values unchanged.
        var scaledPosition = fastMesh.PointArray.Select(pt => pt = (float)(pt * scale)).ToArray();
        var normal = fastMesh.NormalArray;
        // The UVs come from the original mesh, not from the FastMesh, so they may not line up with
        // the FastMesh vertex order.
        var uv = mesh.TextureCoords;
        var indices = fastMesh.TriangleArray;
        
        _bufferGeometryEntity = new BufferGeometryData
        {
            Position = new Position
            {
                Data = scaledPosition,
                PositionNumComponents = positionNumComponents,
            },
            Normal = new Normal
            {
                Data = normal,
                NormalNumComponents = normalNumComponents
            },
            UV = new UV
            {
                Data = uv,
                UvNumComponents = uvNumComponents,
            },
            Indices = indices,
            Color = ArgbBytesToHex(fastMesh.Color),
            Scale = scale
        };
    }
    
    /// <summary>
    /// Writes the alpha byte first, each byte as two uppercase hex digits. For example, A=255,
    /// R=16, G=0, B=128 gives "#FF100080".
    /// </summary>
    public static String ArgbBytesToHex(Color color) {
        return $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}";
    }

    public string GetGeoBufferString()
    {
        JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions()
        {
            WriteIndented = true,
            IncludeFields = true
        };
        return JsonSerializer.Serialize(_bufferGeometryEntity, jsonSerializerOptions);
    }

    public JsonElement GetGeoBufferJsonElement()
    {
        JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions()
        {
            WriteIndented = true,
            IncludeFields = true
        };
        // The document is parsed from the bytes the writer produced, and the clone is returned.
        // This lets the element outlive the disposed document and stream.
        using (var stream = new MemoryStream())
        using (var writer = new Utf8JsonWriter(stream))
        {
            // Serialize BufferGeometryData to JsonDocument
            JsonSerializer.Serialize(writer, _bufferGeometryEntity, jsonSerializerOptions);
            stream.Position = 0; // Reset stream position to read from beginning
            using (var doc = JsonDocument.Parse(stream))
            {
                // Clone the root element to avoid holding onto the stream
                return doc.RootElement.Clone();
            }
        }
    }

    #region Buffer Struct's

    public struct BufferGeometryData
    {
        public Position Position { get; set; }
        public Normal Normal { get; set; }
        public UV UV { get; set; }
        public int[] Indices { get; set; }
        public string Color { get; set; }
        public double Scale { get; set; }
    }
    
    public struct Position
    {
        public float[] Data { get; set; }
        public int PositionNumComponents { get; set; }
    }
    
    public struct Normal
    {
        public float[] Data { get; set; }
        public int NormalNumComponents { get; set; }
    }
    
    public struct UV
    {
        public PointF[] Data { get; set; }
        public int UvNumComponents { get; set; }
    }
    #endregion
}
