namespace Aura.Engine.ThreeMF.Models;

/// <summary>
/// Represents a normal vector
/// </summary>
public class ThreeMFNormal
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    
    public ThreeMFNormal() { }
    
    public ThreeMFNormal(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }
    
    /// <summary>
    /// Scale the vector to unit length (zero vectors stay unchanged)
    /// </summary>
    public void Normalize()
    {
        var length = Math.Sqrt(X * X + Y * Y + Z * Z);
        // A zero-length vector, such as the normal of a degenerate triangle, is left as (0,0,0)
        // instead of becoming NaN.
        if (length > 0)
        {
            X /= length;
            Y /= length;
            Z /= length;
        }
    }
}

/// <summary>
/// Represents a texture coordinate (clamped to 0-1)
/// </summary>
public class ThreeMFTextureCoord
{
    public double U { get; set; }
    public double V { get; set; }
    
    public ThreeMFTextureCoord() { }
    
    public ThreeMFTextureCoord(double u, double v)
    {
        // Unlike ThreeMFTex2Coord, this type clamps UVs, so a tiling value like 1.5 becomes 1.0.
        U = Math.Clamp(u, 0.0, 1.0);
        V = Math.Clamp(v, 0.0, 1.0);
    }
}

/// <summary>
/// Represents a 3D vertex/point
/// </summary>
public class ThreeMFVertex
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    
    // Optional attributes for enhanced mesh data
    public ThreeMFNormal? Normal { get; set; }
    public ThreeMFColor? Color { get; set; }
    public ThreeMFTextureCoord? UV { get; set; }
    
    public ThreeMFVertex() { }
    
    public ThreeMFVertex(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }
    
    public ThreeMFVertex(double x, double y, double z, ThreeMFNormal? normal, ThreeMFColor? color = null, ThreeMFTextureCoord? uv = null)
    {
        X = x;
        Y = y;
        Z = z;
        Normal = normal;
        Color = color;
        UV = uv;
    }
    
    /// <summary>
    /// Optimize vertex to specified precision
    /// </summary>
    public ThreeMFVertex Round(int decimalPlaces = 4)
    {
        // Returns a new vertex and leaves the original unchanged. Normal, Color and UV are shared
        // references, not copies.
        return new ThreeMFVertex(
            Math.Round(X, decimalPlaces),
            Math.Round(Y, decimalPlaces),
            Math.Round(Z, decimalPlaces)
        )
        {
            Normal = Normal,
            Color = Color,
            UV = UV
        };
    }
}

/// <summary>
/// Represents a triangle face in the mesh
/// </summary>
public class ThreeMFTriangle
{
    /// <summary>
    /// V1-V3 are zero-based indices into the owning mesh's Vertices list; the normal calculations
    /// index that list with them directly.
    /// </summary>
    public int V1 { get; set; } // Vertex index 1
    public int V2 { get; set; } // Vertex index 2
    public int V3 { get; set; } // Vertex index 3
    
    // Optional properties
    public ThreeMFNormal? Normal { get; set; }
    public int? MaterialIndex { get; set; }
    public int? GroupId { get; set; }
    
    // Per-vertex colors for triangle painting (3MF 1.2+)
    public int? P1 { get; set; }
    public int? P2 { get; set; }
    public int? P3 { get; set; }
    
    public ThreeMFTriangle() { }
    
    public ThreeMFTriangle(int v1, int v2, int v3)
    {
        V1 = v1;
        V2 = v2;
        V3 = v3;
    }
    
    public ThreeMFTriangle(int v1, int v2, int v3, ThreeMFNormal normal, int? materialIndex = null, int? groupId = null)
    {
        V1 = v1;
        V2 = v2;
        V3 = v3;
        Normal = normal;
        MaterialIndex = materialIndex;
        GroupId = groupId;
    }
}

/// <summary>
/// Represents a 3D mesh structure
/// </summary>
public class ThreeMFMesh
{
    public List<ThreeMFVertex> Vertices { get; set; } = new();
    public List<ThreeMFTriangle> Triangles { get; set; } = new();
    
    // Optional mesh properties
    public bool HasVertexNormals { get; set; } = false;
    public bool HasVertexColors { get; set; } = false;
    public bool HasUVCoordinates { get; set; } = false;
    public bool HasFaceGroups { get; set; } = false;
    
    // Face groups for advanced features (triangle painting, decimation control)
    public List<int> FaceGroups { get; set; } = new();
    
    // Bounding box
    public ThreeMFVertex? BoundsMin { get; set; }
    public ThreeMFVertex? BoundsMax { get; set; }
    
    /// <summary>
    /// Round all vertices to specified precision
    /// </summary>
    public void OptimizePrecision(int decimalPlaces = 4)
    {
        // Each list slot is replaced with a new rounded instance, so references held elsewhere to
        // the old vertices do not see the rounding.
        for (int i = 0; i < Vertices.Count; i++)
        {
            Vertices[i] = Vertices[i].Round(decimalPlaces);
        }
    }
    
    /// <summary>
    /// Calculate bounding box for the mesh
    /// </summary>
    public void CalculateBounds()
    {
        // For an empty mesh the bounds stay as they were (possibly null or stale from an earlier
        // call); they are not cleared.
        if (Vertices.Count == 0)
            return;
            
        // Starting from the extreme values guarantees the first vertex sets both min and max.
        // double.MinValue is the most negative double, not the smallest positive one.
        double minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue;
        double maxX = double.MinValue, maxY = double.MinValue, maxZ = double.MinValue;
        
        foreach (var vertex in Vertices)
        {
            minX = Math.Min(minX, vertex.X);
            minY = Math.Min(minY, vertex.Y);
            minZ = Math.Min(minZ, vertex.Z);
            maxX = Math.Max(maxX, vertex.X);
            maxY = Math.Max(maxY, vertex.Y);
            maxZ = Math.Max(maxZ, vertex.Z);
        }
        
        BoundsMin = new ThreeMFVertex(minX, minY, minZ);
        BoundsMax = new ThreeMFVertex(maxX, maxY, maxZ);
    }
    
    /// <summary>
    /// Calculate face normals for triangles without normals
    /// </summary>
    public void CalculateFaceNormals()
    {
        // Normals that already exist are kept, even if the vertices have moved since they were
        // computed.
        foreach (var tri in Triangles)
        {
            if (tri.Normal == null)
            {
                tri.Normal = CalculateTriangleNormal(tri);
            }
        }
    }
    
    /// <summary>
    /// Calculate normal for a single triangle
    /// </summary>
    private ThreeMFNormal CalculateTriangleNormal(ThreeMFTriangle tri)
    {
        // An out-of-range vertex index throws ArgumentOutOfRangeException here.
        var v1 = Vertices[tri.V1];
        var v2 = Vertices[tri.V2];
        var v3 = Vertices[tri.V3];
        
        // Edge vectors
        var edge1X = v2.X - v1.X;
        var edge1Y = v2.Y - v1.Y;
        var edge1Z = v2.Z - v1.Z;
        
        var edge2X = v3.X - v1.X;
        var edge2Y = v3.Y - v1.Y;
        var edge2Z = v3.Z - v1.Z;
        
        // Cross product
        var normalX = edge1Y * edge2Z - edge1Z * edge2Y;
        var normalY = edge1Z * edge2X - edge1X * edge2Z;
        var normalZ = edge1X * edge2Y - edge1Y * edge2X;
        
        var normal = new ThreeMFNormal(normalX, normalY, normalZ);
        normal.Normalize();
        
        return normal;
    }
    
    /// <summary>
    /// Calculate vertex normals by averaging adjacent face normals
    /// </summary>
    public void CalculateVertexNormals()
    {
        // First ensure all faces have normals
        CalculateFaceNormals();
        
        // Accumulate normals for each vertex
        var vertexNormals = new ThreeMFNormal[Vertices.Count];
        // Fresh accumulators are used, so any normals already on the vertices are discarded rather
        // than added into the sum.
        for (int i = 0; i < Vertices.Count; i++)
        {
            vertexNormals[i] = new ThreeMFNormal(0, 0, 0);
        }
        
        // Sum adjacent face normals for each vertex
        foreach (var tri in Triangles)
        {
            if (tri.Normal != null)
            {
                // The sum is unweighted: each adjacent face contributes its unit normal equally,
                // whatever its area or angle.
                vertexNormals[tri.V1].X += tri.Normal.X;
                vertexNormals[tri.V1].Y += tri.Normal.Y;
                vertexNormals[tri.V1].Z += tri.Normal.Z;
                
                vertexNormals[tri.V2].X += tri.Normal.X;
                vertexNormals[tri.V2].Y += tri.Normal.Y;
                vertexNormals[tri.V2].Z += tri.Normal.Z;
                
                vertexNormals[tri.V3].X += tri.Normal.X;
                vertexNormals[tri.V3].Y += tri.Normal.Y;
                vertexNormals[tri.V3].Z += tri.Normal.Z;
            }
        }
        
        // Normalize and assign to vertices
        for (int i = 0; i < Vertices.Count; i++)
        {
            // Vertices used by no triangle, or whose face normals cancel out, end up with a zero
            // normal.
            vertexNormals[i].Normalize();
            Vertices[i].Normal = vertexNormals[i];
        }
        
        HasVertexNormals = true;
    }
}
